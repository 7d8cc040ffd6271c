// Stand-in for the maker's SDK (Evrario.ClientAB).
using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

namespace Evrario
{
    /// <summary>
    /// A client-side A/B test: the player is put in one of its groups, drawn once by weight and kept
    /// in PlayerPrefs under the test's name.
    /// </summary>
    public abstract class ClientAB : MonoSingleton<ClientAB>
    {
        /// <summary>
        /// A group and its share of the players.
        /// </summary>
        public class Group
        {
            public string name;
            public int weight;

            public Group(string name, int weight)
            {
                this.name = name;
                this.weight = weight;
            }
        }

        protected List<Group> m_groups = new List<Group>();

        protected override void Init()
        {
            SetGroups();
        }

        protected abstract void SetGroups();

        public abstract string GetClientABTestName();

        public string GetCurrentGroupID()
        {
            string testName = GetClientABTestName();
            if (!PlayerPrefs.HasKey(testName))
            {
                int totalWeight = 0;
                foreach (Group group in m_groups)
                {
                    totalWeight += group.weight;
                }
                int pick = Random.Range(0, totalWeight);
                foreach (Group group in m_groups)
                {
                    if (pick < group.weight)
                    {
                        PlayerPrefs.SetString(testName, group.name);
                        break;
                    }
                    pick -= group.weight;
                }
            }
            return PlayerPrefs.GetString(testName);
        }
    }
}
