/*
 * Switches a trailer character's animator parameters and sprite each frame from four inspector
 * flags, with the vampire variants also setting the "Night" parameter.
 */
using UnityEngine;

public class ControlVoltaireTrailer : MonoBehaviour
{
    public bool Moving;
    public bool Idle;
    public bool VampireIdle;
    public bool VampireMoving;
    public Animator VampireAnim;
    public Animator BaseAnim;
    public Sprite idle;
    public Sprite moving;
    public SpriteRenderer vampireSprite;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The flags are checked in order and each one overwrites the parameters, so when several
        // are true, the last true one wins; VampireIdle has the final say.
        if(Moving)
        {
            VampireAnim.SetBool("Moving", true);
            VampireAnim.SetBool("Idle", false);
            VampireAnim.SetBool("Night", false);
            vampireSprite.sprite = moving;
        }
        if(Idle)
        {
            VampireAnim.SetBool("Moving", false);
            VampireAnim.SetBool("Idle", true);
            VampireAnim.SetBool("Night", false);
            vampireSprite.sprite = idle;
        }
        if (VampireMoving)
        {
            VampireAnim.SetBool("Moving", true);
            VampireAnim.SetBool("Idle", false);
            VampireAnim.SetBool("Night", true);
            vampireSprite.sprite = moving;
        }
        if (VampireIdle)
        {
            VampireAnim.SetBool("Moving", false);
            VampireAnim.SetBool("Idle", true);
            VampireAnim.SetBool("Night", true);
            vampireSprite.sprite = idle;
        }
    }
}
