using UnityEngine;

[CreateAssetMenu(fileName = "Natification", menuName = "Market/Natification")]
public class Natification : ScriptableObject
{
    public string NatificationText;
}
