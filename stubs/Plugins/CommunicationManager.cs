// Stand-in for the enemy AI plug-in's message bus: logs each broadcast the AI would hear.
using UnityEngine;

public class CommunicationManager
{
    public static readonly CommunicationManager Instance = new CommunicationManager();

    private CommunicationManager()
    {

    }

    public void Broadcast(string channel, string name, object value)
    {
        Debug.Log("ai: broadcast " + channel + " " + name);
    }
}
