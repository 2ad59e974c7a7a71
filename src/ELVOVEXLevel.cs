/// <summary>
/// Base for level buttons, holding shared label, button and image references.
/// </summary>
public abstract class ELVOVEXLevel : UnityEngine.MonoBehaviour{
    public UnityEngine.UI.Text _label;
    public UnityEngine.UI.Button _button;
    public UnityEngine.UI.Image _img;
}
