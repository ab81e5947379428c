/*
 * Toggles between sides A and B on each accepted Change call. It advances the character shuffle of
 * the side being entered, sets the flip Animator bool and fires the click trigger. It also
 * advances the music shuffle. Update adds up elapsed time, so any call less than MinInterval after
 * the previous accepted one is ignored.
 */
using UnityEngine;

public class CharacterChange : MonoBehaviour
{
	public enum Side { A, B }

	public Side CurrentSide { get; private set; }
	
	public Animator FlipAnimator;
	public string FlipStateName = "state";
	public bool ASideFlipState = true;

	[Space]
	public Animator ButtonClickAnimator;
	public string ClickTriggerName = "trigger";

	[Space]
	public IndexShuffle MusicShuffle;
	public IndexShuffle ACharactersShuffle;
	public IndexShuffle BCharactersShuffle;

	[Space]
	public float MinInterval = 1.1f;

	public Side StartingState = Side.B;

	float time;

	void Start()
	{
		ResetState();
	}

	void Update()
	{
		time += Time.deltaTime;
	}

	public void ResetState()
	{
		// Starting at twice MinInterval lets the first Change pass the interval check at once.
		time = MinInterval * 2;
		CurrentSide = StartingState;
	}

	public void Change()
	{
		if (time < MinInterval) return;

		time = 0;

		// The flip bool equals ASideFlipState exactly while the current side is A.
		switch (CurrentSide)
		{
			case Side.A:
				BCharactersShuffle.NextIndex();
				FlipAnimator.SetBool(FlipStateName,
					!ASideFlipState);
				CurrentSide = Side.B;
				break;
			case Side.B:
				ACharactersShuffle.NextIndex();
				FlipAnimator.SetBool(FlipStateName,
					ASideFlipState);
				CurrentSide = Side.A;
				break;
		}

		ButtonClickAnimator.SetTrigger(ClickTriggerName);
		MusicShuffle.NextIndex();
	}
}
