/*
 * A subclass of the UI Image that adds no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class Image2 : Image
{
}
