/*
 * Opens a connection to an alignment sensor at an IP address and wraps it in an AlignSystem,
 * either synchronously or on a separate thread. Create drives the sequence: CreateAlignSystem
 * loads the sensor from the address, ConnectAlignSystem connects it, and the wrapped system is
 * rebooted when the sensor reports that a reset is required. At each step the sensor layer's
 * already-connected and invalid-firmware exceptions are rethrown as the SDK's own exception types
 * with the same message, while other exceptions pass through unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignmentSDK.Exceptions;
using Cognex.AlignSensorClasses;
using Cognex.Alignment.AlignSensorClasses;
using Cognex.InSight;

namespace Cognex.AlignmentSDK
{
    public static class AlignSystemFactory
    {
          [MethodImpl(MethodImplOptions.NoInlining)]
        public static IAlignSystem Create(IPAddress ipAddress)
        {
            try
            {
                IAlignmentSensor sensor = CreateAlignSystem(ipAddress);
                ConnectAlignSystem(sensor);
                AlignSystem alignSystem = new AlignSystem(sensor);

                // The reboot runs only after the AlignSystem exists, so it goes through the
                // wrapper rather than through the raw sensor.
                if (sensor.IsSystemResetRequired)
                    alignSystem.Reboot();

                return alignSystem;
            }
            catch (CvsSensorAlreadyConnectedException e)
            {
                throw new AlreadyConnectedException(e.Message);
            }
            catch (Cognex.AlignSensorClasses.Exceptions.InvalidFirmwareException e)
            {
                throw new Exceptions.InvalidFirmwareException(e.Message);
            }
        }

          [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<IAlignSystem> CreateAsync(IPAddress ipAddress)
        {
            TaskCompletionSource<IAlignSystem> tcs = new TaskCompletionSource<IAlignSystem>();
            // Create blocks while it loads and connects the sensor, so it runs on a dedicated new
            // thread and the calling code only awaits the completion source.
            Thread t = new Thread(() =>
                {
                    try
                    {
                        IAlignSystem alignSystem = Create(ipAddress);
                        tcs.SetResult(alignSystem);
                    }
                    catch (CvsSensorAlreadyConnectedException e)
                    {
                        tcs.SetException(new AlreadyConnectedException(e.Message));
                    }
                    catch (Cognex.AlignSensorClasses.Exceptions.InvalidFirmwareException e)
                    {
                        tcs.SetException(new Exceptions.InvalidFirmwareException(e.Message));
                    }
                    catch (Exception e)
                    {
                        // Any other failure is handed to the awaiting caller as it is, so no
                        // exception goes unhandled on the worker thread.
                        tcs.SetException(e);
                    }
                });
            t.Start();

            return await tcs.Task;
        }

          [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IAlignmentSensor CreateAlignSystem(IPAddress ipAddress)
        {
            try
            {
                Cognex.Alignment.AlignSensorClasses.Factory factory = new Cognex.Alignment.AlignSensorClasses.Factory();
                // The sensor factory takes the address as text, so the IPAddress is converted with
                // ToString.
                return factory.LoadSensor(ipAddress.ToString());
            }
            catch (CvsSensorAlreadyConnectedException e)
            {
                throw new AlreadyConnectedException(e.Message);
            }
            catch (Cognex.AlignSensorClasses.Exceptions.InvalidFirmwareException e)
            {
                throw new Exceptions.InvalidFirmwareException(e.Message);
            }
        }

          [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConnectAlignSystem(IAlignmentSensor sensor)
        {
            try
            {
                // A null sensor is skipped without connecting and without raising an error.
                if (sensor != null)
                    sensor.Connect();
            }
            catch (CvsSensorAlreadyConnectedException e)
            {
                throw new AlreadyConnectedException(e.Message);
            }
            catch (Cognex.AlignSensorClasses.Exceptions.InvalidFirmwareException e)
            {
                throw new Exceptions.InvalidFirmwareException(e.Message);
            }
        }
    }
}
