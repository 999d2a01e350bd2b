/*
 * Homing bullet: it finds the nearest object tagged "enemy" on Start and again about once a
 * second. Each physics step it turns its local up axis toward that target and moves along it at
 * bulletspeed units per second. With no target it flies straight up, and it is destroyed at y 4.5
 * or -4.5.
 */
using UnityEngine;

public class playerspecialbullet_s : MonoBehaviour
{
    public int attribute = 3;
    public float bulletspeed = 0.5f;
    private GameObject nearObj;
    private float searchTime;

    void Start()
    {
        nearObj = serchTag(gameObject,"enemy");
    }

    void FixedUpdate()
    {
        // Step time accumulates here, and once it reaches 1 second the target is searched again. A
        // destroyed target compares equal to null under Unity's object equality, so the bullet
        // flies up until the next search.
        if ((searchTime += Time.deltaTime) >= 1)
        {
            nearObj = serchTag(gameObject,"enemy");
            searchTime = 0f;
        }

        Vector3 targetDirection;

        //発射した後にエネミーが死ぬと真上に飛ぶ
        if (nearObj == null)
        {
            targetDirection = Vector3.up;
        }
        else
        {
            targetDirection = (nearObj.transform.position - transform.position).normalized;
        }

        transform.rotation = Quaternion.FromToRotation(Vector3.up, targetDirection);

        Vector3 move = gameObject.transform.up * bulletspeed;

        gameObject.transform.position += move * Time.deltaTime;

        if (transform.position.y >= 4.5f)
        {
            Destroy(gameObject);
        }

        if (transform.position.y <= -4.5f)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Scans every object with the tag and keeps the closest one, returning null when none exist. A
    /// nearDis of 0 means no candidate has been taken yet.
    /// </summary>
    private GameObject serchTag(GameObject nowObj, string tagName)
    {
        float tmpDis = 0.0f;
        float nearDis = 0.0f;

        GameObject targetObj = null;

        foreach (GameObject obj in GameObject.FindGameObjectsWithTag(tagName))
        {
            tmpDis = Vector3.Distance(obj.transform.position, nowObj.transform.position);
            if (nearDis == 0 || nearDis > tmpDis)
            {
                nearDis = tmpDis;
                targetObj = obj;
            }
        }
        return targetObj;
    }

}
