// Stand-ins of the outside input scripts that DisableControls looks up by name; only `enabled` is used.
using UnityEngine;

public class FPSInputController : MonoBehaviour { }
public class VCFirstPersonControl : MonoBehaviour { }
public class TouchLook : MonoBehaviour { }
