/*
 * Empty component with no fields or methods.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class SpinObjectTest : MonoBehaviour
{
}
