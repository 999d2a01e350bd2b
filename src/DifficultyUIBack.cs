using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spins the object around z; startRotation sets a one-off starting angle so several copies can be
/// offset from each other.
/// </summary>
public class DifficultyUIBack : MonoBehaviour
{
    public float rotationSpeed = 10f; // 回転速度
    public float startRotation;
    // Start is called before the first frame update
    void Start()
    {
        transform.Rotate(0, 0, startRotation);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
    }
}
