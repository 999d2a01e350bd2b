using UnityEngine;

/// <summary>
/// Empty behaviour; its presence on an object is its only effect.
/// </summary>
public class AttributeItem_l : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        
    }
}
