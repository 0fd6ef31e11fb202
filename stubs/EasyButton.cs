// Plain stand-in for an on-screen button of a touch-input asset: CheckPoint turns it off at the finish.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
	public bool enable = true;
}
