// Stand-in for NGUI's UIAtlas: keeps its material.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [field: SerializeField] public Material spriteMaterial { get; set; }
}
