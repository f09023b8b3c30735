// Plain stand-in for the Unity 4 Standard Assets (Pro) image effects the graphics options switch on and
// off. They only draw, so here they are empty behaviours that keep their enabled state.
using UnityEngine;

public class AntialiasingAsPostEffect : MonoBehaviour
{
}

public class BloomAndLensFlares : MonoBehaviour
{
}

public class CameraMotionBlur : MonoBehaviour
{
}

public class GlobalFog : MonoBehaviour
{
}

public class SSAOEffect : MonoBehaviour
{
}

public class SunShafts : MonoBehaviour
{
}

public class TiltShiftHdr : MonoBehaviour
{
}

public class Vignetting : MonoBehaviour
{
}
