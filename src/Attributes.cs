using UnityEngine;

/// <summary>
/// The player's attributes, on the object "PlayerAndEnemyAttributes".
/// </summary>
public class Attributes : MonoBehaviour
{
    public int GirlIndex;
    public string PlayerName;

    public void PlayerNameSet(string name)
    {
        PlayerName = name;
        ES3.Save("PlayerName", name);
        Debug.Log("PlayerName " + name);
    }
}
