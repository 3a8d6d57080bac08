/*
 * Three fish categories; Normal is zero, so it is the default value.
 */
using UnityEngine;


public enum FishCategory
{
    Normal,
    Golden,
    Special
}
