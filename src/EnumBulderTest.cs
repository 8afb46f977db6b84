/*
 * Inspector helper whose context menu fills str with the combined enum strings from the EnumBulder
 * on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnumBulderTest : MonoBehaviour
{

    public List<string> str = new List<string>();

    
    public Enum2 itemFromSomeS;   
    
    public string someS = "Enum2_Val_Boba";
    

    [ContextMenu("GetCombinedEnums")]
    void GetCombinedEnums()
    {
        str = GetComponent<EnumBulder>().getCombinedEnum();
    }
    
    [ContextMenu("FindEnum")]
    void FindEnum()
    {
        
    }
}
