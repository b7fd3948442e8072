/*
 * Holds six per-user activity counts: multiplayer wins, operation wins, completed quests, opened
 * crates, collected cards and destroyed buildings. The constructor takes them in that order. Each
 * count has a public getter and setter with no checks, so negative or any other int values are
 * stored as given.
 */
using UnityEngine;

namespace BriroTia
{
	public class UserActionsCountersVO
	{
		private int multiplayerwonamount;
		private int operationswonamount;
		private int questscompletedamount;
		private int cratesopenedamount;
		private int cardscollectedamount;
		private int buildingsdestroyedamount;
		/// <summary>
		/// All six parameters are int, so swapping two arguments still compiles; keep the order
		/// multiplayer, operations, quests, crates, cards, buildings.
		/// </summary>
		public UserActionsCountersVO(int multiplayerwonamount,int operationswonamount,int questscompletedamount,int cratesopenedamount,int cardscollectedamount,int buildingsdestroyedamount)
		{
			this.multiplayerwonamount = multiplayerwonamount;
			this.operationswonamount = operationswonamount;
			this.questscompletedamount = questscompletedamount;
			this.cratesopenedamount = cratesopenedamount;
			this.cardscollectedamount = cardscollectedamount;
			this.buildingsdestroyedamount = buildingsdestroyedamount;
		}
		public int MultiplayerWonAmount
		{
			get 
			{
				return multiplayerwonamount;
			}
			set
			{
				multiplayerwonamount = value;
			}
		}
		public int OperationsWonAmount
		{
			get 
			{
				return operationswonamount;
			}
			set
			{
				operationswonamount = value;
			}
		}
		public int QuestsCompletedAmount
		{
			get 
			{
				return questscompletedamount;
			}
			set
			{
				questscompletedamount = value;
			}
		}
		public int CratesOpenedAmount
		{
			get 
			{
				return cratesopenedamount;
			}
			set
			{
				cratesopenedamount = value;
			}
		}
		public int CardsCollectedAmount
		{
			get 
			{
				return cardscollectedamount;
			}
			set
			{
				cardscollectedamount = value;
			}
		}
		public int BuildingsDestroyedAmount
		{
			get 
			{
				return buildingsdestroyedamount;
			}
			set
			{
				buildingsdestroyedamount = value;
			}
		}
	}
}
