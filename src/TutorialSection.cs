/*
 * Data-only component with two inspector-set integers and no behaviour.
 */
using UnityEngine;

public class TutorialSection : MonoBehaviour
{
    public int numberOfTutorials;
    public int tutorialSectionNumber;
}
