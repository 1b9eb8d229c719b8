// Stand-in for the car paint's cubemap reflection script: Regenerate makes the reflection cubemap
// (once) and puts it into the object's material as _Cube; nothing is rendered into it.
using UnityEngine;

public class RenderCubemapReflection : MonoBehaviour {

	const int CubemapSize = 128;

	Cubemap cubemap;

	public void Regenerate() {
		if (cubemap == null) cubemap = new Cubemap(CubemapSize, TextureFormat.RGB24, false);
		Renderer body = GetComponent<Renderer>();
		if (body != null && body.material != null) body.material.SetTexture("_Cube", cubemap);
	}
}
