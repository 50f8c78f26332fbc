using UnityEngine;
using UnityEngine.UI;
using LanleRex;

// This is a simple reference on how to get what you want to do onClaimPrize from code.
public class IntegrationDailyRewards : MonoBehaviour
{
	private void OnEnable()
	{
        // Add listener for the onClaimPrize event.
        DailyRewardsCore<DailyRewards>.instance.onClaimPrize += OnClaimPrizeDailyRewards;
	}
	
	private void OnDisable()
	{
        // Remove listener for the OnClaimPrize event.
        // You most always do this, otherwise you will end up with multiple notifications.
        DailyRewardsCore<DailyRewards>.instance.onClaimPrize -= OnClaimPrizeDailyRewards;
	}

	/* This method gets called automatically every time a Prize is claimed
	   Note: Make sure you implement it as "public void" and NOT "private void" */

	public void OnClaimPrizeDailyRewards(int day)
	{
		// Get reward by day

		LanleRex.Reward reward = DailyRewards.instance.GetReward(day);

		// Implement your own code from here to ej. send coins to your own game coin system

		print(reward.unit); // print reward.unit and reward.reward of the reward for the day claimed
		print(reward.reward);
			
		// The running total lives in PlayerPrefs under "MY_REWARD_KEY". A missing key reads as 0.
		// For example, a saved 150 plus a claimed reward of 50 stores 200.
		int savedReward = PlayerPrefs.GetInt ("MY_REWARD_KEY", 0);
		savedReward += reward.reward;
		PlayerPrefs.SetInt ("MY_REWARD_KEY", savedReward);
		// This writes the total to disk now, so a claim survives the app being killed before a
		// normal quit.
		PlayerPrefs.Save ();

		// Be careful to implement this method as public void only

	}
}
