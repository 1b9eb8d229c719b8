// Stand-in for the Standard Assets grayscale image effect (GrayscaleEffect on ImageEffectBase):
// nothing is drawn, so the effect is only its enabled switch on the camera.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour {
}

public class GrayscaleEffect : ImageEffectBase {
}
