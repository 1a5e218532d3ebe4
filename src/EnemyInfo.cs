/// <summary>
/// Static state shared by Enemy and EnemyGroup: the kill count, a queued boss, the number of bosses
/// spawned and whether one is alive. KillNumber and NumberBoss store offset values, and each getter
/// returns what its setter was given.
/// </summary>
public static class EnemyInfo{
	private static int killNumber = 0;
	private static bool addBoss = false;
	private static int numberBoss = 0;
	private static bool isBoss = false;

	public static int KillNumber
	{
		get
		{
			return killNumber + 2;
		}
		set
		{
			killNumber = value - 2;
		}
	}

	public static bool AddBoss
	{
		get
		{
			return addBoss;
		}
		set
		{
			addBoss = value;
		}
	}
	public static int NumberBoss
	{
		get
		{
			return numberBoss - 1;
		}
		set
		{
			numberBoss = value + 1;
		}
	}

	public static bool IsBoss{
		get{
			return isBoss;
		}
		set{
			isBoss = value;
		}
	}

	public static void Init()
	{
		KillNumber = 1;
		AddBoss = false;
		NumberBoss = 0;
		isBoss = false;
	}
}
