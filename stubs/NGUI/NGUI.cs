// Stand-in for NGUI, a third-party UI asset that no registry serves: the sprite, button and label members
// that the game sets. NGUI sends OnClick to a clicked button's object; the start does that here.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public float fillAmount = 1;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
}

public class UILabel : MonoBehaviour
{
    public string text;
}
