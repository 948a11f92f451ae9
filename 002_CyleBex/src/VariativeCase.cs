public class VariativeCase<T>
{
	private VariativeCase(){}

	// VariativeCase inits
	public VariativeCase(string name, int id, T value, uint? weighted_chance = null)
	{
		this.Name = name;
		this.ID = id;
		this.Value = value;
		this.WeightedChance = weighted_chance;
	}

	// Accessors
	public string Name { get; private set; }
	public int ID { get; private set; }
	public T Value { get; private set; }
	public uint? WeightedChance
	{
		get;
		private set;
	}

	// Validity Check
	public static bool are_weights_setup(VariativeCase<T>[] variative_cases)
	{
		if (variative_cases == null)
			return false;

		for (int i = 0; i < variative_cases.Length; i++)
		{
			if (variative_cases[i].WeightedChance == null)
				return false;
		}
		return true;
	}

	// Accessor Integrity Checks
	public static bool integrity_check(VariativeCase<T>[] variative_cases, int index)
	{
		// Check Input Integirity
		if (variative_cases == null)
		{
			return false;
		}

		// Check index is in range
		if (!MathHelper.within(index, 0, variative_cases.Length))
		{
			return false;
		}

		// Check Test Exists at index
		if (variative_cases[index] == null)
		{
			return false;
		}

		// Return true if all sub-checks passed
		return true;
	}

	public static bool integrity_check(VariativeCase<T>[] variative_cases)
	{
		// Check Input Integirity
		if (variative_cases == null || variative_cases.Length <= 0)
		{
			return false;
		}

		for (int i = 0; i < variative_cases.Length; i++)
		{
			// Check Test Exists at index
			if (!integrity_check(variative_cases[i]))
			{
				return false;
			}
		}
		// Return true if all checks passed
		return true;
	}

	public static bool integrity_check(VariativeCase<T> variative_case)
	{
		// Check Input Integirity
		if (variative_case == null)
		{
			return false;
		}
		return true;
	}

	// Display
	public override string ToString()
	{
		// Value.ToString throws when Value is null; a null WeightedChance prints as empty.
		return "VariativeCase: ID: " + ID + ", Value: " + Value.ToString() + ", Weight: " + WeightedChance.ToString();
	}
}
