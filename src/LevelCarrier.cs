/*
 * Keeps its object alive across scene loads so the chosen input type carries into later scenes.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class LevelCarrier : MonoBehaviour
{
    public string gameInputType;
    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
    }
}
