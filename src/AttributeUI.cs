/*
 * Colors four icons by attribute code. GetPlayerAttribute stores the normal-bullet, special-bullet
 * and player codes and indexes attributeColors with each. It then sets green again for code 1 and
 * red for code 2. IconReset turns three of the icons back to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributeUI : MonoBehaviour
{
    public PlayerCtrl playerCtrl; // PlayerCtrlへの参照

    /// <summary>
    /// The index is the attribute code. Every code passed to GetPlayerAttribute must be within this
    /// array's length, which is 0 to 3 by default.
    /// </summary>
    public Color[] attributeColors = new Color[] { Color.white, Color.green, Color.red, Color.blue };
    public Image normalBulletIcon;
    public Image specialBulletIcon;
    public Image bombIcon;
    public Image playerIcon;
    private int PlayerBulletAttribute;
    private int PlayerSpecialBulletAttribute;
    private int PlayerBombAttribute;
    private int PlayerAttribute;

    /// <summary>
    /// bombIcon is left unchanged here.
    /// </summary>
    public void IconReset()
    {
        normalBulletIcon.color = Color.white;
        specialBulletIcon.color = Color.white;
        playerIcon.color = Color.white;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void GetPlayerAttribute(int NormalBulletAttribute, int SpecialBulletAttribute, int PlayerPlayerAttribute)
    {
        PlayerBulletAttribute = NormalBulletAttribute;
        PlayerSpecialBulletAttribute = SpecialBulletAttribute;
        PlayerAttribute = PlayerPlayerAttribute;
        Debug.Log("NormalBulletAttribute: " + NormalBulletAttribute.ToString());
        Debug.Log("SpecialBulletAttribute: " + SpecialBulletAttribute.ToString());
        Debug.Log("PlayerPlayerAttribute: " + PlayerPlayerAttribute.ToString());
        // With the default array, code 3 gives blue. Codes 1 and 2 are set again below, so
        // inspector edits to those two entries have no effect.
        normalBulletIcon.color = attributeColors[PlayerBulletAttribute];
        specialBulletIcon.color = attributeColors[PlayerSpecialBulletAttribute];
        playerIcon.color = attributeColors[PlayerAttribute];

        if (PlayerBulletAttribute == 1)
        {
            normalBulletIcon.color = Color.green;
        }
        else if (PlayerBulletAttribute == 2)
        {
            normalBulletIcon.color = Color.red;
        }
        if (PlayerSpecialBulletAttribute == 1)
        {
            specialBulletIcon.color = Color.green;
        }
        else if (PlayerSpecialBulletAttribute == 2)
        {
            specialBulletIcon.color = Color.red;
        }
        // bombIcon changes only here, from the stored PlayerBombAttribute, and GetPlayerAttribute
        // takes no parameter for it.
        if (PlayerBombAttribute == 1)
        {
            bombIcon.color = Color.green;
        }
        else if (PlayerBombAttribute == 2)
        {
            bombIcon.color = Color.red;
        }
        if (PlayerAttribute == 1)
        {
            playerIcon.color = Color.green;
        }
        else if (PlayerAttribute == 2)
        {
            playerIcon.color = Color.red;
        }
    }
}
