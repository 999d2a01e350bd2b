/*
 * Holds one integer attribute code for other scripts to read.
 */
using UnityEngine;

public class AttributeItemManager : MonoBehaviour
{
    public int ItemAttribute;
}
