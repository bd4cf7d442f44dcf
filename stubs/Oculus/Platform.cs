// Stand-in for the Oculus Platform SDK: requests answer through OnComplete at once. The entitlement
// check answers "not entitled" unless a test's own call grants it; the leaderboards are kept in
// memory for the run, for the one local user.
using System;
using System.Collections.Generic;
using Oculus.Platform.Models;

namespace Oculus.Platform
{
	public static class Core
	{
		internal static string s_appId;

		public static void Initialize(string appId)
		{
			s_appId = appId;
		}
	}

	public class Message
	{
		public bool IsError { get; private set; }

		internal Message(bool isError)
		{
			IsError = isError;
		}
	}

	public class Message<T> : Message
	{
		public T Data { get; private set; }

		internal Message(bool isError, T data) : base(isError)
		{
			Data = data;
		}
	}

	public class Request
	{
		private readonly Message m_message;

		internal Request(Message message)
		{
			m_message = message;
		}

		public Request OnComplete(Action<Message> callback)
		{
			callback(m_message);
			return this;
		}
	}

	public class Request<T>
	{
		private readonly Message<T> m_message;

		internal Request(Message<T> message)
		{
			m_message = message;
		}

		public Request<T> OnComplete(Action<Message<T>> callback)
		{
			callback(m_message);
			return this;
		}
	}

	public static class Entitlements
	{
		internal static bool s_entitled;

		/// <summary>
		/// Only a test calls this; nothing in the game, the example or a setting does.
		/// </summary>
		internal static void GrantForTest()
		{
			s_entitled = true;
		}

		public static Request IsUserEntitledToApplication()
		{
			return new Request(new Message(!s_entitled));
		}
	}

	public enum LeaderboardFilterType
	{
		None
	}

	public enum LeaderboardStartAt
	{
		Top
	}

	public static class Leaderboards
	{
		private static readonly Dictionary<string, List<LeaderboardEntry>> s_boards = new Dictionary<string, List<LeaderboardEntry>>();

		/// <summary>
		/// Set by a test to make every board request answer an error.
		/// </summary>
		internal static bool s_failing;

		/// <summary>
		/// The logged-in user whose entries WriteEntry writes; a test may log in another.
		/// </summary>
		internal static string s_localUser;

		internal static void Reset()
		{
			s_boards.Clear();
			s_failing = false;
			s_localUser = Environment.UserName;
		}

		static Leaderboards()
		{
			Reset();
		}

		/// <summary>
		/// Keeps the local user's better score: a lower one leaves the entry as it was unless forced.
		/// The answer is whether the entry changed.
		/// </summary>
		public static Request<bool> WriteEntry(string leaderboardName, long score, byte[] extraData, bool forceUpdate)
		{
			if (s_failing)
			{
				return new Request<bool>(new Message<bool>(true, false));
			}
			List<LeaderboardEntry> board;
			if (!s_boards.TryGetValue(leaderboardName, out board))
			{
				board = s_boards[leaderboardName] = new List<LeaderboardEntry>();
			}
			LeaderboardEntry entry = board.Find(e => e.User.OculusID == s_localUser);
			if (entry == null)
			{
				board.Add(new LeaderboardEntry(new User(s_localUser), score));
				return new Request<bool>(new Message<bool>(false, true));
			}
			bool better = forceUpdate || score > entry.Score;
			if (better)
			{
				entry.Score = score;
			}
			return new Request<bool>(new Message<bool>(false, better));
		}

		/// <summary>
		/// At most limit entries, highest score first.
		/// </summary>
		public static Request<LeaderboardEntryList> GetEntries(string leaderboardName, int limit, LeaderboardFilterType filter, LeaderboardStartAt startAt)
		{
			if (s_failing)
			{
				return new Request<LeaderboardEntryList>(new Message<LeaderboardEntryList>(true, null));
			}
			LeaderboardEntryList list = new LeaderboardEntryList();
			List<LeaderboardEntry> board;
			if (s_boards.TryGetValue(leaderboardName, out board))
			{
				list.AddRange(board);
			}
			list.Sort((a, b) => b.Score.CompareTo(a.Score));
			if (list.Count > limit)
			{
				list.RemoveRange(limit, list.Count - limit);
			}
			return new Request<LeaderboardEntryList>(new Message<LeaderboardEntryList>(false, list));
		}
	}
}

namespace Oculus.Platform.Models
{
	public class User
	{
		public string OculusID { get; private set; }

		internal User(string oculusID)
		{
			OculusID = oculusID;
		}
	}

	public class LeaderboardEntry
	{
		public User User { get; private set; }

		public long Score { get; internal set; }

		internal LeaderboardEntry(User user, long score)
		{
			User = user;
			Score = score;
		}
	}

	public class LeaderboardEntryList : List<LeaderboardEntry>
	{
	}
}
