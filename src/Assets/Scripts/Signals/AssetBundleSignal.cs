/*
 * Declares AssetBundleReadySignal, a parameterless Zenject signal nested in AssetBundleSignal.
 */
using UnityEngine;
using VoidSignals;

namespace BriroTia
{
    public class AssetBundleSignal
    {
        public class AssetBundleReadySignal : Zenject.Signal<AssetBundleReadySignal>
        { }
    }
}
