/*
 * Holds only inspector-set fields, a model, two box colliders, a crash sound, a particle object
 * and flags, with no behaviour.
 */
using UnityEngine;

public class Plant : MonoBehaviour 
{
    [SerializeField] GameObject model;
    [SerializeField] BoxCollider boxCollider;
    [SerializeField] BoxCollider boxCollider2;
    private bool beDestroy;
    [SerializeField] AudioClip crashSound;
    [SerializeField] GameObject particle;
    [SerializeField] bool isPlant = true;
}
