// Stand-in for PlayMaker's PlayMakerFSM: a state machine's events are logged with its object's name.
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public void SendEvent(string eventName)
    {
        Debug.Log(name + " FSM event " + eventName);
    }
}
