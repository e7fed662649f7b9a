/*
 * Drives a plinko ball that slides back and forth along the top until Clicked drops it into
 * physics, then reports the prize zone it falls into to the PlinkoController. While canMove is
 * true, Update moves it sideways by hand and the Rigidbody stays kinematic. Clicked hands it over
 * to physics, and FixedUpdate then adds extra downward acceleration. Reset puts it back at the
 * start so the cycle can repeat.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class BallPlinko : MonoBehaviour
{
    public RectTransform rectTransform;
    public float moveSpeed = 50;
    public float force = 50;
    public float gravity = 50;
    public bool canMove = true;
    public float limitLeft = -405;
    public float limitRight = 405;

    public Rigidbody ballRigidbody;

    public PlinkoController plinkoController;

    public void Reset()
    {
        ballRigidbody.isKinematic = true;

        rectTransform.anchoredPosition = new Vector3(0, 238, 0);
        rectTransform.localRotation = new Quaternion(0, 0, 0, 0);

        canMove = true;
    }

    void Update()
    {
        if (canMove)
        {
            Vector3 pos = Vector3.zero;

            pos.x = moveSpeed * Time.deltaTime;

            rectTransform.localPosition = rectTransform.localPosition + pos;

            Vector3 newPos = rectTransform.localPosition;
            // Bounces off the limits. For example, with speed 50, x at 404 and a 0.1 s frame, x
            // becomes 409; it is clamped to 405 and the speed flips to -50.
            if (newPos.x > limitRight)
            {
                newPos.x = limitRight;
                moveSpeed = -moveSpeed;
            }

            if (newPos.x < limitLeft)
            {
                newPos.x = limitLeft;
                moveSpeed = -moveSpeed;
            }

            rectTransform.localPosition = newPos;
        }
    }

    private void FixedUpdate()
    {
        if (!canMove)
            ballRigidbody.AddForce(Physics.gravity*300*Time.fixedDeltaTime , ForceMode.Acceleration);
    }

    public void Clicked()
    {
        canMove = false;

        ballRigidbody.isKinematic = false;

        // The sideways kick is picked between -force and force, so each drop starts differently.
        ballRigidbody.AddRelativeForce(new Vector3(Random.Range(-force,force),0,0),ForceMode.Impulse);

    }

    private void OnTriggerEnter(Collider other)
    {
        // Names are checked in this order and the first match wins; a name matching none of them
        // reports nothing.
        if(other.transform.name.Contains("NoPrize"))
        {
            plinkoController.GetReward(0);
        }  
        else if (other.transform.name.Contains("PrizeCommon"))
        {
            plinkoController.GetReward(1);
        } 
        else if (other.transform.name.Contains("PrizeUncommon"))
        {
            plinkoController.GetReward(2);
        } 
        else if (other.transform.name.Contains("PrizeRare"))
        {
            plinkoController.GetReward(3);
        } 
    }
}
