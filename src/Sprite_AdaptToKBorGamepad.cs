/*
 * Sets the Image on this object to gamepadSprite or keyboardSprite according to the base class's
 * gamepad check: on enable, again 0.1 s later through Invoke by method name, and on each device
 * change.
 */
using UnityEngine;

public class Sprite_AdaptToKBorGamepad : AdaptToKBorGamepad
{
    public Sprite keyboardSprite;
    public Sprite gamepadSprite;

    private UnityEngine.UI.Image image;

    private void Awake()
    {
        image = GetComponent<UnityEngine.UI.Image>();
    }

    private void OnEnable()
    {
        ChangeSprite();

        Invoke("ChangeSprite", 0.1f);
    }


    public override void DeviceChangedActions()
    {
        base.DeviceChangedActions();
        ChangeSprite();
    }

    public void ChangeSprite()
    {
        if(image == null)
        {
            return;
        }

        if (IsPlayerPlayingWithGamepad())
        {
            image.sprite = gamepadSprite;
        }
        else
        {
            image.sprite = keyboardSprite;
        }
    }
}
