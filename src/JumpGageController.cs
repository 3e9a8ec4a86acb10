/*
 * Draws a vertical jump gauge in UI space. Start reads the frame geometry, and callers then set
 * the gauge's default size, fill, pivot markers and turn number as fractions of the full height.
 * The limit marker eases toward the height given to SetLimit on every frame. Start must run before
 * the setters, because every position is built from posX, bottomY and posTopHeight.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpGageController : MonoBehaviour {

    public RectTransform  image_background;
    public Image          image_gradient;
    public RectTransform  image_frame;
    public RectTransform  image_frame_top;
    public RectTransform  image_frame_bottom;
    public RectTransform  image_limit;
    public RectTransform  image_pivot;
    public RectTransform  image_pivot_sh;
    public RectTransform  image_target;
    public Text           turnText;

    float posX;
    float arrowOffsetX;
    float posTopHeight;
    float bottomY;
    float nowWidth;
    float nowHeight;
    float maxHeight;
    float maxHeightTaget;

    float limitHeight = 1f;

    void Start(){

        posX = image_frame_top.localPosition.x;
        bottomY = image_frame_bottom.localPosition.y;
        // This is the distance from the bottom frame to the top frame, and a fraction f maps to
        // bottomY + f × this.
        posTopHeight = image_frame_top.localPosition.y - bottomY;

        nowWidth = image_background.sizeDelta.x;
        maxHeight = image_background.sizeDelta.y;
        maxHeightTaget = image_target.sizeDelta.y;

        nowHeight = maxHeight;

        SetLimit(limitHeight);

        image_limit.localPosition = new Vector2(posX,posTopHeight * limitHeight + bottomY);
    }

    void Update () {
        // The marker moves 20% of the remaining gap each frame, so SetLimit only changes the
        // target and the marker glides to it.
        image_limit.localPosition = new Vector2(posX , Mathf.Lerp(image_limit.localPosition.y, posTopHeight * limitHeight + bottomY, 0.2f));
    }


    public void SetJumpGage(float current){
        // The fill is scaled by the current gauge height: after SetDefJumpGage(0.5) with limit 1,
        // current 1 fills half the image.
        image_gradient.fillAmount = current * nowHeight / maxHeight;
    }

    //デフォのゲージサイズを設定
    public void SetDefJumpGage(float current){
        // Both the size and the top frame position use the limitHeight stored at call time, so
        // SetLimit must come first to affect them.
        nowHeight = maxHeight * current * limitHeight;
        image_background.sizeDelta = new Vector2(nowWidth,nowHeight);
        image_frame.sizeDelta = new Vector2(nowWidth,nowHeight);
        Debug.Log(new Vector2(posX , posTopHeight * current * limitHeight + bottomY));
        image_frame_top.localPosition = new Vector2(posX , posTopHeight * current * limitHeight + bottomY);
    }

    //画像の一番上のリミット位置を設定する
    public void SetLimit(float limit){
        limitHeight = limit;
    }

    //ゲージの先っちょの円の位置を設定
    public void SetPivot(float current){
        // Unlike SetDefJumpGage, this ignores limitHeight, so current 1 puts the marker at the
        // full frame top.
        image_pivot.localPosition = new Vector2(posX , posTopHeight * current + bottomY);
    }

    public void SetShadowPivot(float current){
        image_pivot_sh.localPosition = new Vector2(posX , posTopHeight * current + bottomY);
    }

    public void SetDefPivot(float current){
        image_target.sizeDelta = new Vector2(nowWidth,maxHeightTaget * current * limitHeight);
    }

    public void SetJumpTurn(GameMaster.GAME_STATUS gs){
        switch (gs) {
        case GameMaster.GAME_STATUS.MENU:
            turnText.text = "1";
            break;
        case GameMaster.GAME_STATUS.NONE:
            turnText.text = "1";
            break;
        case GameMaster.GAME_STATUS.FIRST_JUMP:
            turnText.text = "1";
            break;
        case GameMaster.GAME_STATUS.SECOND_JUMP:
            turnText.text = "2";
            break;
        case GameMaster.GAME_STATUS.THIRD_JUMP:
            turnText.text = "3";
            break;
        // Any other status leaves the turn text unchanged.
        default:
            break;
        }
    }
}
