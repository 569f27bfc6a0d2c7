// Stand-ins for NGUI's UIAtlas and UIFont: a texture atlas (or font) that can point at a
// replacement, which is then used in its place.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}
