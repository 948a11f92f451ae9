/* struct RewardGrantedInfo
 * This struct is being used to pass pertinent information about granted ad rewards
 */
public struct RewardGrantedInfo
{
	public readonly string m_provider_name;
	public readonly int m_reward_amount;

	public RewardGrantedInfo(string provider_name, int reward_amount)
	{
		m_provider_name = provider_name;
		m_reward_amount = reward_amount;
	}
}
