// Stand-in for 2D Toolkit's text mesh (a Unity asset): only the members that src/ uses.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text="";
	public Color color=new Color(1,1,1);
}
