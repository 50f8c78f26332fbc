/*
 * Stages a timed briefcase handover between two characters. BriefCaseExchangeWith pauses both
 * spline movers for talkingTime seconds, sets both to idle, and starts two coroutines. After 6
 * seconds this character plays the exchange animation, and one second later the case shows on the
 * other character and hides on this one. After talkingTime seconds both switch to the suitcase
 * walk. Each step first checks that both characters still exist and are alive. An alert from any
 * character stops the pending coroutines by name and resumes this character's mover.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class BreifcaseExchange : MonoBehaviour
{
	#region VARIABLES

	CharacterBehaviour _characterBehav;
	CharacterBehaviour otherGuyBehav;
	GameObject _otherGuy;
	public GameObject briefCase;
	public bool targetGuy;

    /// <summary>
    /// Seconds both characters stay paused; with the default 10, the handover finishes at 7
    /// seconds, before walking resumes at 10.
    /// </summary>
    public int talkingTime = 10;
	#endregion

	#region UNITY METHODS

	void OnEnable () {
		CharacterBehaviour.OnCharacterAlert += CharacterBehaviour_OnCharacterAlert;
		if(targetGuy)
		{
			GamePlayManager.onWrongEnemyKilled += GamePlayManager_onWrongEnemyKilled;
		}
	}

	void OnDisable () {
		CharacterBehaviour.OnCharacterAlert -= CharacterBehaviour_OnCharacterAlert;
		if(targetGuy)
		{
			GamePlayManager.onWrongEnemyKilled -= GamePlayManager_onWrongEnemyKilled;
		}
	}

	void Start () {
		// BriefCaseExchangeWith and the coroutines read this, so Start must run before an exchange
		// begins.
		_characterBehav = gameObject.GetComponent<CharacterBehaviour>();
	}

	#endregion

	#region PUBLIC METHODS

	public void BriefCaseExchangeWith(GameObject otherGuy)
	{
		_otherGuy = otherGuy;
		otherGuyBehav = otherGuy.GetComponent<CharacterBehaviour>();

		// Started by string name so that the alert handler can stop it with StopCoroutine using
		// the same name.
		StartCoroutine("replacingBriefCasesCR");
		_characterBehav._spMove.Pause(talkingTime);
		otherGuyBehav._spMove.Pause(talkingTime);
		_characterBehav.playAnimation(CharacterAnimEnum.unarmed_idle_01);
		otherGuyBehav.playAnimation(CharacterAnimEnum.unarmed_idle_01);
		StartCoroutine("resumeWalkingCR",otherGuyBehav);
	}

	#endregion

	#region PRIVATE METHODS

	IEnumerator resumeWalkingCR(CharacterBehaviour otherGuyBehav)
	{
		yield return new WaitForSeconds(talkingTime);
		if(otherGuyBehav && _characterBehav && !otherGuyBehav.isDead && !_characterBehav.isDead)
		{
			_characterBehav.playAnimation(CharacterAnimEnum.Suitcase_walk);
			otherGuyBehav.playAnimation(CharacterAnimEnum.Suitcase_walk);
		}
	}

	void CharacterBehaviour_OnCharacterAlert (GameObject character)
	{
		StopCoroutine("resumeWalkingCR");
		StopCoroutine("replaceBriefCaseEndCR");
		StopCoroutine("replacingBriefCasesCR");
		_characterBehav._spMove.Resume();
	}

	private IEnumerator replacingBriefCasesCR()
    {
		yield return new WaitForSeconds(6f);
		if(otherGuyBehav && _characterBehav && !otherGuyBehav.isDead && !_characterBehav.isDead)
		{
			_characterBehav.playAnimation(CharacterAnimEnum.bage_exchange_L);
			StartCoroutine("replaceBriefCaseEndCR");
		}
	}

	private IEnumerator replaceBriefCaseEndCR()
	{
		yield return new WaitForSeconds(1f);
		if(otherGuyBehav && _characterBehav && !otherGuyBehav.isDead && !_characterBehav.isDead)
		{
			// The other character needs its own BreifcaseExchange with briefCase assigned for the
			// handover to show.
			BreifcaseExchange otherGuyBreifcaseExch = _otherGuy.GetComponent<BreifcaseExchange>();
			otherGuyBreifcaseExch.briefCase.SetActive(true);
			briefCase.SetActive(false);
		}
	}

	bool GamePlayManager_onWrongEnemyKilled (GameObject killedGuy)
	{
		if(killedGuy != this.gameObject)
		{
			return true;
		}
		return false;
	}

	#endregion
}
