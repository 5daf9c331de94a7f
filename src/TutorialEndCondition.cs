/// <summary>
/// The two ways a tutorial step can end: DestroyBtn or CheckUI.
/// </summary>
public enum TutorialEndCondition
{
    DestroyBtn,
    CheckUI
}
