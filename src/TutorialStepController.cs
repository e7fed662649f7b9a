/// <summary>
/// Tutorial section numbers, as GameController.StartTutorialIfNeeded takes them. The numbers are
/// the tutorialSectionNumber of the TutorialHolder's sections; the callers that pass a literal
/// number use the others.
/// </summary>
public static class TutorialStepController
{
    public static class TutorialSteps
    {
        public const int COMPOST = 9;
        public const int ENTER_COFFIN = 15;
    }
}
