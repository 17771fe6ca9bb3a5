// Stand-in for the game's server: its in-memory users and roles, and the answer to each ExchangeMethod.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class GameStore
	{
		private static readonly string[] RoleCollections = { "completeList", "starNum", "achievements", "Entitys", "HoldEntitys",
			"CompleteChallengeList", "AcceptedChallengeList", "WaitForAcceptChallenge" };

		private Dictionary<string, JObject> mUsers = new Dictionary<string, JObject>();
		private Dictionary<string, JObject> mRoles = new Dictionary<string, JObject>();

		public JObject GetRole(string id)
		{
			JObject role;
			return id != null && mRoles.TryGetValue(id, out role) ? role : null;
		}

		public JObject FindRoleByName(string name)
		{
			return mRoles.Values.FirstOrDefault(r => (string)r["name"] == name);
		}

		// The JSON answer to a method, or null when the method is not one the server knows.
		public string Answer(string method, string body)
		{
			JToken data = JToken.Parse(body);
			JToken result;
			switch (method)
			{
				case "CreateCountAuto": result = CreateCountAuto((JObject)data); break;
				case "Load": result = Load((JObject)data); break;
				case "SaveUser": mUsers[(string)data["name"]] = (JObject)data; result = "ok"; break;
				case "CreateRole": result = CreateRole((JObject)data); break;
				case "LoadRole": result = LoadRole((JObject)data); break;
				case "LoadRoleById": result = Role((string)data); break;
				case "SaveRoles": Keep((JObject)data); result = "ok"; break;
				case "Equipped": result = Set(data, "_id", "HoldEntitys", data["HoldEntitys"]); break;
				case "Cost":
				case "CostGift": result = data is JArray ? CostGiftList((JArray)data) : Cost(data); break;
				case "SaveGold":
				case "SaveLoadGold": result = SaveNum(data, "money"); break;
				case "SaveScore": result = SaveNum(data, "Score"); break;
				case "SaveDiamond": result = SaveNum(data, "DiamondNum"); break;
				case "DemondToGold": result = DemondToGold(data); break;
				case "SaveCompleteList": result = Set(data, "RoleId", "completeList", data["completeList"]); break;
				case "SaveFinishCustoms": result = SaveFinishCustoms(data); break;
				case "SaveAchievement": result = SaveAchievement(data); break;
				case "Addpower": result = AddPower(data); break;
				case "GetTenRoles": result = GetTenRoles(); break;
				case "GetFriends":
				case "GetChallengeFriends": result = Others((string)(data["roleID"] ?? data["_id"])); break;
				case "Challenge": result = Challenge((JObject)data); break;
				case "AcceptChallenge": result = AcceptChallenge((JObject)data); break;
				case "RefuseChallenge": result = RefuseChallenge((JObject)data); break;
				case "ChallengeResult": result = ChallengeResult((JObject)data); break;
				default: return null;
			}
			return result.ToString(Formatting.None);
		}

		private JObject Role(string id)
		{
			return GetRole(id) ?? new JObject();
		}

		private void Keep(JObject role)
		{
			foreach (string name in RoleCollections)
				if (!(role[name] is JObject))
					role[name] = new JObject();
			mRoles[(string)role["_id"]] = role;
		}

		private static void Add(JObject role, string field, int num)
		{
			role[field] = ((int?)role[field] ?? 0) + num;
		}

		private JObject Set(JToken data, string idField, string field, JToken value)
		{
			JObject role = Role((string)data[idField]);
			role[field] = value;
			return role;
		}

		private JToken CreateCountAuto(JObject user)
		{
			if (string.IsNullOrEmpty((string)user["name"]))
				user["name"] = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string name = (string)user["name"];
			if (!mUsers.ContainsKey(name))
			{
				user["RoleList"] = new JObject();
				mUsers[name] = user;
			}
			return mUsers[name];
		}

		private JToken Load(JObject user)
		{
			JObject stored;
			if (mUsers.TryGetValue((string)user["name"] ?? "", out stored) && (string)stored["pwd"] == (string)user["pwd"])
				return stored;
			return JValue.CreateNull();
		}

		private JToken CreateRole(JObject role)
		{
			if (FindRoleByName((string)role["name"]) != null)
				return new JObject();
			role["_id"] = Guid.NewGuid().ToString("N");
			Keep(role);
			return role;
		}

		private JToken LoadRole(JObject data)
		{
			if (data.ContainsKey("roleID"))
				return Role((string)data["roleID"]);
			string owner = (string)data["owner"], serverId = (string)data["serverId"];
			return mRoles.Values.FirstOrDefault(r => (string)r["owner"] == owner && (serverId == null || (string)r["serverId"] == serverId))
				?? new JObject();
		}

		private JToken Cost(JToken data)
		{
			string entity = (string)data["EntityID"];
			JObject role = Role((string)data["RoleID"]);
			role["Entitys"][entity] = entity;
			return role;
		}

		// First item "roleId|diamond|gold", the rest fashion ids.
		private JToken CostGiftList(JArray list)
		{
			string[] head = ((string)list[0]).Split('|');
			JObject role = Role(head[0]);
			Add(role, "DiamondNum", int.Parse(head[1]));
			Add(role, "money", int.Parse(head[2]));
			foreach (JToken id in list.Skip(1))
				role["Entitys"][(string)id] = (string)id;
			return role;
		}

		private JToken SaveNum(JToken data, string field)
		{
			JObject role = Set(data, "RoleId", field, data["Num"]);
			if (data["starNum"] is JObject)
				role["starNum"] = data["starNum"];
			return role;
		}

		private JToken DemondToGold(JToken data)
		{
			JObject role = Set(data, "RoleId", "money", data["GoldNum"]);
			Add(role, "DiamondNum", -(int)data["DemondNum"]);
			return role;
		}

		private JToken SaveFinishCustoms(JToken data)
		{
			JObject role = Set(data, "RoleId", "completeList", data["completeList"]);
			role["money"] = data["Num"];
			role["starNum"] = data["starNum"];
			foreach (string n in new[] { "", "2", "3", "4" })
				if ((double)data["Number" + n] != 0)
					role["achievements"][(string)data["_id" + n]] = (string)data["_id" + n];
			return role;
		}

		private JToken SaveAchievement(JToken data)
		{
			string id = (string)data["_id"];
			JObject role = GetRole((string)data["RoleId"]);
			if (role != null)
				role["achievements"][id] = id;
			return id;
		}

		private JToken AddPower(JToken data)
		{
			JObject role = Role((string)data["RoleID"]);
			role["power"] = Math.Min(15, ((int?)role["power"] ?? 0) + (int)data["PowerNum"]);
			return ((int)role["power"]).ToString();
		}

		private JToken GetTenRoles()
		{
			JObject result = new JObject();
			int ranking = 0;
			foreach (JObject role in mRoles.Values.OrderByDescending(r => (int?)r["Score"] ?? 0).Take(10))
			{
				JObject copy = (JObject)role.DeepClone();
				copy["rankings"] = ++ranking;
				result[(string)role["_id"]] = copy;
			}
			return result;
		}

		private JToken Others(string id)
		{
			JObject result = new JObject();
			foreach (JObject role in mRoles.Values.Where(r => (string)r["_id"] != id))
				result[result.Count.ToString()] = role.DeepClone();
			return result;
		}

		// Both roles get their own copy under a new challenge id; each copy's mId is its holder's id.
		private JToken Challenge(JObject op)
		{
			JObject begin = Role((string)op["BeginId"]), end = Role((string)op["EndId"]);
			op["BeginName"] = begin["name"];
			op["EndName"] = end["name"];
			op["BeginTime"] = DateTime.Now;
			string id = Guid.NewGuid().ToString("N");
			foreach (JObject role in new[] { begin, end })
			{
				JObject copy = (JObject)op.DeepClone();
				copy["mId"] = role["_id"];
				role["CompleteChallengeList"][id] = copy;
			}
			return 1;
		}

		private JToken AcceptChallenge(JObject op)
		{
			foreach (JObject copy in Copies(op))
				copy["State"] = 2;
			return 1;
		}

		// The refusing side (EndId) drops the challenge named by its id, or else the first pending,
		// unplayed one from the rival its BeginId names.
		private JToken RefuseChallenge(JObject op)
		{
			JObject list = (JObject)Role((string)op["EndId"])["CompleteChallengeList"];
			JProperty refused = list.Property((string)op["BeginId"]) ?? list.Properties().FirstOrDefault(p => Same(p.Value, op)
				&& ((int?)p.Value["State"] ?? 0) != 2 && ((int?)p.Value["BeginScore"] ?? 0) == 0 && ((int?)p.Value["EndScore"] ?? 0) == 0);
			if (refused != null)
				refused.Remove();
			return 1;
		}

		private JToken ChallengeResult(JObject op)
		{
			foreach (JObject copy in Copies(op))
				foreach (string score in new[] { "BeginScore", "EndScore" })
					if ((int)op[score] != 0)
						copy[score] = op[score];
			return Role((string)op["mId"]);
		}

		private List<JObject> Copies(JObject op)
		{
			List<JObject> copies = new List<JObject>();
			foreach (string side in new[] { "BeginId", "EndId" })
				foreach (JProperty p in ((JObject)Role((string)op[side])["CompleteChallengeList"]).Properties())
					if (Same(p.Value, op))
						copies.Add((JObject)p.Value);
			return copies;
		}

		// Same two roles, and the same BeginTime when the op carries one.
		private static bool Same(JToken copy, JObject op)
		{
			DateTime time = (DateTime?)op["BeginTime"] ?? DateTime.MinValue;
			return (string)copy["BeginId"] == (string)op["BeginId"] && (string)copy["EndId"] == (string)op["EndId"]
				&& (time == DateTime.MinValue || ((DateTime)copy["BeginTime"]).ToUniversalTime() == time.ToUniversalTime());
		}
	}
}
