/// <summary>
/// Listener of a CurveAnim: its start, its steps and its end.
/// </summary>
public interface ActionEvent {
	void StartEvent();
	void InprogressEvent();
	void EndEvent(CurveAnim anim);
}
