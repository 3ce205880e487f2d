using UnityEngine;
using System.IO;
using System.Collections.Generic;
using NetworkPlayerControl;

/// <summary>
/// The sending half of the race: what NetworkPlayerSender reports about the local player goes to
/// the opponent.
/// </summary>
public partial class MultiplayerGameManager
{
	public void SendCharacterID()
	{
		BinaryWriter msg = NewMessage(MsgCharacter);
		msg.Write(NetworkPlayerSender.currInstance.GetCurrentPlayerID());
		Send(msg, true);
	}

	partial void SendPlayerUpdate()
	{
		NetworkPlayerSender sender = NetworkPlayerSender.currInstance;
		if(sender != null)
		{
			BinaryWriter msg = NewMessage(MsgUpdate);
			Vector3 pos = sender.GetCurrentPlayerPos();
			msg.Write(pos.x);
			msg.Write(pos.y);
			msg.Write(pos.z);
			List<int> anim = sender.GetAnimatorValues();
			msg.Write(anim.Count);
			foreach(int value in anim)
			{
				msg.Write(value);
			}
			Send(msg, false);
		}
	}
}
