// Stand-in for NGUI's UIRoot: the root of a UI, with the height it is laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
