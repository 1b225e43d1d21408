/*
 * While the object is pressed, shows a tooltip with one monster's name, attack, melee and magic
 * defence and health, taken from GameManager's monster array; on release it hides the tooltip by
 * passing null.
 */
using UnityEngine;

public class MonsterTooltip : MonoBehaviour
{
    private string description = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPress(bool isDown)
    {
        if (isDown)
        {
            SetDescription();
            UITooltip.Show(description);
        }
        else
        {
            UITooltip.Show(null);
        }
    }

    void SetDescription()
    {
        // The parent's name, minus any "(Clone)" suffix, must be a number from 1000 up:
        // "1003(Clone)" gives 1003, which reads index 3.
        int nID = int.Parse(this.gameObject.transform.parent.name.Replace("(Clone)", string.Empty));

        description = string.Empty;
        description += "[FFFF00]" + GameManager.Instance.monsterArray[nID - 1000].name + "\n";
        description += "[-]" + "Atk : " + GameManager.Instance.monsterArray[nID - 1000].atk + "\n";
        description += "Melee Def : " + GameManager.Instance.monsterArray[nID - 1000].p_def + "\n";
        description += "Magic Def : " + GameManager.Instance.monsterArray[nID - 1000].m_def + "\n";
        description += "Health : " + GameManager.Instance.monsterArray[nID - 1000].hp;
    }
}
