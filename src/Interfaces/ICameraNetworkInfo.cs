/*
 * Network identity of a camera, plus waits on a manual power cycle in blocking and task forms,
 * each given a CancellationTokenSource. In AlignCamera, IPAddress and SubnetMask may be null,
 * while Gateway and DNS fall back to IPAddress.Any.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface ICameraNetworkInfo
    {
        string Name { get; }
        IPAddress IPAddress { get; }
        IPAddress SubnetMask { get; }
        IPAddress Gateway { get; }
        IPAddress DNS { get; }
        string Domain { get; }
        bool IsDHCP { get; }
        string MACAddress { get; }

        void WaitOnManualPowerCycleToComplete(CancellationTokenSource cancellationTokenSource);
        Task<Boolean> WaitOnManualPowerCycleToCompleteAsync(CancellationTokenSource cancellationTokenSource);
    }
}
