/*
 * A parameterless signal whose handler, when run, simply initialises the injected asset bundle
 * manager.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class LoadAssetBundleCommand : Signal<LoadAssetBundleCommand>
    {
    }

    public class LoadAssetBundleCommandHandler
    {
        [Inject]
        private IAssetBundleManager assetBundleManager;

        public void Execute()
        {
            assetBundleManager.Init(); 
        }
    }
}
