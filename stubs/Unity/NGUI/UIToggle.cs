// Stand-in for NGUI's UIToggle: keeps its checked state.
using UnityEngine;

public class UIToggle : UnityEngine.MonoBehaviour
{
    [field: SerializeField] public bool value { get; set; }
}
