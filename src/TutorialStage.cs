/// <summary>
/// Tutorial stages, valued 0 to 3 in declared order, ending at Done.
/// </summary>
public enum TutorialStage
{
	WaitingForPistolEquip,
	WaitingForKill,
	WaitingForTransport,
	Done
}
