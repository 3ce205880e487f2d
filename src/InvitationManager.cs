using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Keeps the last invitation Play Games delivers to the signed-in player until the menu accepts,
/// declines or clears it. Setup registers for invitations and is safe to call every frame.
/// </summary>
public class InvitationManager : SingleTon<InvitationManager>
{
	private Invitation _invitation;
	private bool _shouldAutoAccept;

	public Invitation Invitation { get { return _invitation; } }

	/// <summary>
	/// True when the player already accepted the invitation outside the game (from the
	/// notification), so the menu joins without asking.
	/// </summary>
	public bool ShouldAutoAccept { get { return _shouldAutoAccept; } }

	public void Setup()
	{
		PlayGamesPlatform.Instance.RegisterInvitationDelegate(OnInvitationReceived);
	}

	void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept)
	{
		_invitation = invitation;
		_shouldAutoAccept = shouldAutoAccept;
	}

	public void DeclineInvitation()
	{
		if(_invitation != null)
		{
			PlayGamesPlatform.Instance.RealTime.DeclineInvitation(_invitation.InvitationId);
		}
	}

	public void Clear()
	{
		_invitation = null;
		_shouldAutoAccept = false;
	}
}
