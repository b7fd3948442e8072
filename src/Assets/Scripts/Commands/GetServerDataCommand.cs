/*
 * Declares only the service signal type that carries a GetServerDataRequestVO.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class GetServerDataCommand : BaseServiceSignal<GetServerDataCommand, GetServerDataRequestVO> { }
}
