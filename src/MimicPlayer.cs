/*
 * Makes this object shadow a PlayerController every frame, following its position plus offset and
 * its rotation, copying the vampire sprite's tilt and showing the same sprite.
 */
using Player;
using UnityEngine;

public class MimicPlayer : MonoBehaviour
{
    public PlayerController currentPlayerToMimic;
    public Vector3 offset;
    public GameObject vampireSpriteGameObject;
    public SpriteRenderer vampireSprite;
    public Animator vampireAnimator;
    public LaserAttack laserAttack;
    private void Update()
    {
        transform.position = currentPlayerToMimic.transform.position + offset;
        transform.rotation = currentPlayerToMimic.transform.rotation;

        vampireSpriteGameObject.gameObject.transform.localEulerAngles =
            currentPlayerToMimic.vampireSprite.transform.parent.localEulerAngles;
        
        // Assigns only when the sprite has changed.
        if (vampireSprite.sprite != currentPlayerToMimic.vampireSprite.sprite)
        {
            vampireSprite.sprite = currentPlayerToMimic.vampireSprite.sprite;
        }
    }

    /// <summary>
    /// Forwards an animator parameter id to the copied vampire animator.
    /// </summary>
    public void SetBoolOnVampireAnimator(int idBool, bool value)
    {
        vampireAnimator.SetBool(idBool, value);
    }
}
