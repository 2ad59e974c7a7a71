using UnityEngine;

/// <summary>
/// Has no members or state; the constructor takes no arguments.
/// </summary>
public class ConstantEnum {
	public ConstantEnum(){}
}
