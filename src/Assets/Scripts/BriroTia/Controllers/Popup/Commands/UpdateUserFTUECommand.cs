/*
 * Zenject service signal whose payload is an UpdateUserFTUERequestVO request object.
 */
using UnityEngine;
using Zenject;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace BriroTia
{
    public class UpdateUserFTUECommand : BaseServiceSignal<UpdateUserFTUECommand, UpdateUserFTUERequestVO> { }
}
