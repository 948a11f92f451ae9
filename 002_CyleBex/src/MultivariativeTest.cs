using System;
using System.Diagnostics;
using System.Linq;

/// <summary>
/// Picks one case per player and persists that choice under save_data_key, so the same player sees
/// the same case on every launch.
/// </summary>
public class MultivariativeTest<T>
{
	// MultivariativeTest inits
	public MultivariativeTest (T default_value, string metrics_event_name,
		string save_data_key, VariativeCase<T>[] variative_cases, bool start_test = true)
	{
		m_default_value = default_value;
		this.MetricsEventName = metrics_event_name;
		m_save_data_key = save_data_key;
		m_variative_cases = variative_cases;

		// Check Input Integirity
		if (!VariativeCase<T>.integrity_check(m_variative_cases))
		{
			UnityEngine.Debug.LogError("MultivariativeTest[" + m_save_data_key + "]: m_variative_cases is null or empty");
			// With no valid cases the index stays null, and Value then returns the default value.
			return;
		}

		// The case ID is stored rather than the index, so reordering the cases keeps a player in
		// their case. A stored ID that is no longer listed yields null.
		m_selected_case_index = load_case_index(m_save_data_key, m_variative_cases);

		// Check for player's previous case save data, if none, run selection method
		if (!HasCaseSelected && start_test)
			select_case();

		// register_test adds to a dictionary, so constructing two tests with the same event name
		// throws on the second.
		if (m_selected_case_index != null)
			MultivariativeTestMetrics.register_test(this.MetricsEventName, m_variative_cases[(int)m_selected_case_index].Name);
	}

	// Accessors
	public string MetricsEventName { get; private set; }
	public T Value
	{
		get
		{
			// Only dereference the index after HasCaseSelected confirms it is not null; the order
			// of this check matters.
			if (!HasCaseSelected || !VariativeCase<T>.integrity_check(m_variative_cases, (int)m_selected_case_index))
			{
				return m_default_value;
			}
			else
			{
				return m_variative_cases[(int)m_selected_case_index].Value;
			}
		}
	}
	public bool HasCaseSelected
	{
		get
		{
			return m_selected_case_index != null;
		}
	}

	// Run Multiavariative Test
	void select_case()
	{
		// select
		m_selected_case_index = get_random_weighted_case(m_variative_cases);

		// Save selection for future use
		save_case_index();

		// Register new test with metrics
		if (m_selected_case_index != null)
			MultivariativeTestMetrics.register_new_test_started(MetricsEventName, m_variative_cases[(int)m_selected_case_index].Name);
	}

	// Validity Checks for Inspector Debug
	[Conditional("UNITY_EDITOR")]
	void validity_checks()
	{
		// Data edit check
		if (string.IsNullOrEmpty(m_save_data_key))
			UnityEngine.Debug.LogError("MultivariativeTest: m_save_data_key is null or empty");

		// Check for consistant setup method
		var case_id_list = new System.Collections.Generic.List<int>();
		// Weights must be set on either all cases or none; a mix means are_weights_setup falls
		// back to equal chances.
		int instances_of_weighted_chance = 0;

		for (int i = 0; i < m_variative_cases.Length; i++)
		{
			//Collect all the IDs
			case_id_list.Add(m_variative_cases[i].ID);

			// Check instances of weighted chance
			if (m_variative_cases[i].WeightedChance != null)
				instances_of_weighted_chance++;
		}

		// check for duplicats
		int total_case_ids = case_id_list.Count;
		int total_unique_ids = case_id_list.Distinct().Count();

		if (total_case_ids != total_unique_ids)
		{
			UnityEngine.Debug.LogError("MultivariativeTest[" + m_save_data_key + "]: " + (total_case_ids - total_unique_ids) + " duplicate case ID found");
		}

		// Check for consistant setup of WeightedChance
		if (!(instances_of_weighted_chance == 0 || instances_of_weighted_chance == m_variative_cases.Length))
			UnityEngine.Debug.LogError("MultivariativeTest[" + m_save_data_key + "]: WeightedChance is not consistantly setup");

	}

	// Core Functionality - Load Case Index
	static uint? load_case_index(string save_key, VariativeCase<T>[] variative_case_list)
	{
		// Returns null for a bad case list, a missing key, or no key, so the caller may run a
		// fresh selection.
		if (!VariativeCase<T>.integrity_check(variative_case_list)
			|| string.IsNullOrEmpty(save_key)
				|| !UnityEngine.PlayerPrefs.HasKey(save_key))
		{
			return null;
		}

		// Get Player ID Data for this Multivariative Test
		int player_case_id_save = UnityEngine.PlayerPrefs.GetInt(save_key, 0);

		// Lookup the ID and find the index
		if (variative_case_list != null && variative_case_list.Length > 0)
		{
			for (uint i = 0; i < variative_case_list.Length; i++)
			{
				// Match ID found, return index
				if (variative_case_list[i].ID == player_case_id_save)
				{
					return i;
				}
			}
		}

		return null;
	}

	// Core Functionality - Save Case Index
	void save_case_index()
	{
		// Only reached with a non-null index; a null selection would throw on the cast here.
		UnityEngine.PlayerPrefs.SetInt(m_save_data_key, m_variative_cases[(int)m_selected_case_index].ID);
	}

	// Core Fucntionality - Random Selection, wtih Weighted or Equal Likegly
	static uint? get_random_weighted_case(VariativeCase<T>[] variative_case_list)
	{
		if (!VariativeCase<T>.integrity_check(variative_case_list))
		{
			return null;
		}

		if (!VariativeCase<T>.are_weights_setup(variative_case_list))
		{
			// Integer Random.Range excludes the maximum, so this gives an index from 0 to Length-1
			// with equal chance.
			return (uint)UnityEngine.Random.Range(0, variative_case_list.Length);
		}
		else
		{
			// Add up weighted chance
			int total_weighted_chance = 0;
			for (uint i = 0; i < variative_case_list.Length; i++)
			{
				total_weighted_chance += (int)variative_case_list[i].WeightedChance;
			}

			// Select number in range with chance sum
			int random_value = UnityEngine.Random.Range(0, total_weighted_chance);

			// Spit the Baby Math Trick
			// Subtract out the chance values until the value pasts the zero threshold
			// Return the index
			for (uint i = 0; i < variative_case_list.Length; i++)
			{
				random_value -= (int)variative_case_list[i].WeightedChance;

				// Hit, return current index
				if (random_value < 0)
				{
					return i;
				}
			}
		}

		// Should never get here
		// Safety feature, it should never get to this point for arrays with good integrity
		return null;
	}

	// Play Pref accessor for Multivariative Test
	public static bool has_test(string save_key)
	{
		return UnityEngine.PlayerPrefs.HasKey(save_key);
	}

	//properties
	T m_default_value = default(T);
	uint? m_selected_case_index = null;
	string m_save_data_key = string.Empty;
	VariativeCase<T>[] m_variative_cases = null;
}
