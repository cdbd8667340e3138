using UnityEngine;
using UnityEngine.UI;

public class KeyListener : MonoBehaviour
{
     private InputField iField;
   
   
   //represents input value sent by player
    void Awake()
    {
        // iField is null when this object has no InputField.
        iField = GetComponent<InputField>();//fetching the input fields to override key inputs
        
    }
}
