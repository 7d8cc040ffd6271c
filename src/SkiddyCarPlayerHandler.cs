/*
 * Creates the player on the server with one extra piece of data: a Hashtable mapping the client's
 * A/B test name to its current group ID.
 */
using System.Collections.Generic;
using System.Collections;
using Core.Utils;
using EvrarioRequests;
using Evrario;

public class SkiddyCarPlayerHandler : PlayerHandler
{
	public static new SkiddyCarPlayerHandler Instance
	{
		get
		{
			return GetTypedInstance<SkiddyCarPlayerHandler>();
		}
	}

    protected override void CreatePlayer()
    {
        Dictionary<string, string> tempDictionary = new Dictionary<string, string>();

        // The dictionary is new, so this single Add cannot collide with an existing key, but a
        // null test name would make it throw.
        tempDictionary.Add(ClientAB.Instance.GetClientABTestName(), ClientAB.Instance.GetCurrentGroupID());

        Hashtable clientABTestDictionary = new Hashtable(tempDictionary);

        m_playerServer.CreatePlayer(clientABTestDictionary);
    } 
}
