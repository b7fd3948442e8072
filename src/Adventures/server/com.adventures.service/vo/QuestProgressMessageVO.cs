/*
 * A service response wrapping a list of QuestProgressVO. The field is readonly, but the caller's
 * list is shared rather than copied, so its contents stay mutable.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class QuestProgressMessageVO: IServiceResponseVO
    {
        private readonly List<QuestProgressVO> quests;

        public QuestProgressMessageVO(List<QuestProgressVO> quests)
        {
            this.quests = quests;
        }

        public List<QuestProgressVO> Quests
        {
            get
            {
                return quests;
            }
        }
    }
}
