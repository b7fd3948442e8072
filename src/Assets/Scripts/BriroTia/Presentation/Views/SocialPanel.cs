using UnityEngine;

namespace BriroTia
{
    public class SocialPanel : MonoBehaviour
    {
        public void OnSelectTab(Ref<TabName> index)
        {
            gameObject.SetActive((TabName)index == TabName.Social);
        }
    }
}
