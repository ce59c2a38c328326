// Stand-in for the minimap plug-in's marker (bl_MiniMapItem): a marker object that can remove itself.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public void DestroyItem (bool immediate)
	{
		Destroy (gameObject);
	}
}
