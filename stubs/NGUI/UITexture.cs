// Stand-in for NGUI's UITexture widget: it only holds the texture it would show.
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}
