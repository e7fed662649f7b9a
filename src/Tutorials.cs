/// <summary>
/// A tutorial section number, cast to int for GameController.StartTutorialIfNeeded; see
/// TutorialStepController.TutorialSteps for the others.
/// </summary>
public enum Tutorials
{
    ActivateForceField = 19
}
