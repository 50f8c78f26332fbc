using UnityEngine;
using DG.Tweening;

/// <summary>
/// Holds no members, so attaching it adds no behaviour.
/// </summary>
public class Menus : MonoBehaviour
{
}
