/*
 * Toggles the saved sound setting from a UI button and keeps the global listener volume and every
 * sprite name on the button in step with it; Awake applies the stored setting once, so the button
 * and the volume match it before any click.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {

	const string onSpr = "sound on";
	const string offSpr = "sound off";
	[SerializeField]
	UISprite soundSpr;
	UIButton button;
	void Awake()
	{
		button = GetComponent<UIButton> ();
		UpdateButtonSound ();
	}
	public void OnClickButton()
	{
		Common.IsSoundOn = ! Common.IsSoundOn;
		UpdateButtonSound ();
		CommonSound.PlayButton ();
	}
	void UpdateButtonSound()
	{
		if (Common.IsSoundOn == false) {
            AudioListener.volume = 0;
            soundSpr.spriteName = offSpr;
			button.hoverSprite = offSpr;
			button.normalSprite = offSpr;
			button.pressedSprite = offSpr;
			button.disabledSprite = offSpr;
		} else {
            AudioListener.volume = 1;
            soundSpr.spriteName = onSpr;
			button.hoverSprite = onSpr;
			button.normalSprite = onSpr;
			button.pressedSprite = onSpr;
			button.disabledSprite = onSpr;
		}
	}
}
