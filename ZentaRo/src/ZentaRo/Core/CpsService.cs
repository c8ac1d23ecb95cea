/*
 * Turns a radio model name into a CpsHelper ICps object and runs one operation on it for the app's
 * pages. Most methods look up the class by reflection from the spec string, build a fresh
 * instance, set up the serial stream the operation needs, and call through to it. HandShake uses
 * the download stream, reads and writes use the operation stream, and firmware work uses the
 * firmware stream at a chosen baud rate. Some paths skip reflection and build HD2Cps, HA1UVCps or
 * H1Cps directly. The HD2 contact list is shared across calls through
 * RDTP_RRCP_ReadAndWrite.hashTable.
 */
using CpsHelper;
using CpsHelper.Abstract;
using CpsHelper.Comm;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;
using ZentaRo.Model.Common;
using System.Reflection.PortableExecutable;

namespace ZentaRo.Core
{
    public class CpsService
    {
        /// <summary>
        /// Returns the model's own handshake result; an unknown spec gives Success false with Msg
        /// "Fail".
        /// </summary>
        public static ReturnResult HandShake(string com, string spec, string pwd = "")
        {
            ICps cps = NewCps(spec);
            if (cps != null)
            {
                // Pages call this from the renderer's context: the radio talk runs off it, so its
                // awaits don't wait for the blocked context.
                return Task.Run(() => cps.Handshake(com, pwd)).GetAwaiter().GetResult();
            }
            return new ReturnResult() { Success = false, Msg = "Fail" };

        }

        /// <summary>
        /// For spec "H1" this loads "CpsHelper.Spec.H1Cps,CpsHelper", an assembly-qualified name,
        /// so the class must sit in that namespace of the CpsHelper assembly. Type.GetType returns
        /// null for an unknown name, and this then returns null. A found type must implement ICps
        /// and have a public parameterless constructor. The instance comes back with its download
        /// stream set up for Handshake.
        /// </summary>
        public static ICps NewCps(string spec)
        {
            var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
            if (type != null)
            {
                var cps = Activator.CreateInstance(type) as ICps;
                cps!.InitSerialDownloadStream();
                return cps;
            }
            return null;
        }
        /// <summary>
        /// Builds a fresh object on each call, with the operation stream. Progress is attached
        /// before Read starts so that reports reach the caller. An unknown spec completes without
        /// doing anything or reporting.
        /// </summary>
        public static async Task Read(string com, string spec, Func<string, int, int, Task> progress)
        {
            var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
            if (type != null)
            {
                var cps = Activator.CreateInstance(type) as ICps;
                cps!.InitSerialOperationStream();
                cps.UpdateProgress = progress;
                await cps!.Read(com);

            }
        }
        /// <summary>
        /// Mirrors Read, with the same lookup and stream, then writes to the port; an unknown spec
        /// does nothing.
        /// </summary>
        public static async Task Write(string com, string spec, Func<string, int, int, Task> progress)
        {
            var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
            if (type != null)
            {
                var cps = Activator.CreateInstance(type) as ICps;
                cps!.InitSerialOperationStream();
                cps.UpdateProgress = progress;
                await cps!.Write(com);
            }
        }
        /// <summary>
        /// No serial stream is set up, since saving works on a file. Returns false for an unknown
        /// spec, a null or empty path, or when the model's Save reports failure.
        /// </summary>
        public static bool Save(string filePath, string spec)
        {
            var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
            if (type != null)
            {
                var cps = Activator.CreateInstance(type) as ICps;
                if (!string.IsNullOrEmpty(filePath) && cps!.Save(filePath)) return true;
            }
            return false;
        }
        /// <summary>
        /// Applies the same checks as Save, but awaits the model's Open; any of the three failures
        /// gives false.
        /// </summary>
        public static async Task<bool> Open(string filePath, string spec)
        {
            var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
            if (type != null)
            {
                var cps = Activator.CreateInstance(type) as ICps;
                if (!string.IsNullOrEmpty(filePath))
                {
                    var ret = await cps!.Open(filePath);
                    if (ret) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Follows the Save pattern with the model's ReadJsonFile; returns true only for a
        /// non-empty path whose load succeeds.
        /// </summary>
        public static bool ReadJsonFile(string filePath, string spec)
        {
            var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
            if (type != null)
            {
                var cps = Activator.CreateInstance(type) as ICps;
                if (!string.IsNullOrEmpty(filePath) && cps!.ReadJsonFile(filePath)) return true;
            }
            return false;
        }
        /// <summary>
        /// Follows the Save pattern with the model's GenerateBinFile.
        /// </summary>
        public static bool GenerateBinFile(string filePath, string spec)
        {
            var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
            if (type != null)
            {
                var cps = Activator.CreateInstance(type) as ICps;
                if (!string.IsNullOrEmpty(filePath) && cps!.GenerateBinFile(filePath)) return true;
            }
            return false;
        }

        /// <summary>
        /// Any exception, whether from the lookup or from the model's own initialisation, is
        /// swallowed, so the caller gets no signal either way.
        /// </summary>
        public static void InitFactoryDataByNewCps(string spec)
        {
            try
            {
                var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
                if (type != null)
                {
                    var cps = Activator.CreateInstance(type) as ICps;
                    cps!.InitFactoryDataByNewCps();
                }
            }
            catch (Exception e)
            {

            }

        }


        /// <summary>
        /// The spec is compared exactly and case-sensitively; every value other than "HD2" goes to
        /// H1Cps.
        /// </summary>
        public static async Task ReadDataByTypeNum(string com, string spec, int type, Func<string, int, int, Task> progress)
        {
            if (spec == "HD2")
            {
                // HD2 reads the count, then the contacts, into the table's HD2_AddressBookConacts.
                var hd2 = new CpsHelper.Spec.HD2Cps { UpdateProgress = progress };
                hd2.InitSerialOperationStream();
                await hd2.ReadDataByTypeNum(com, type);
                return;
            }
            // H1Cps gets its progress callback before the read starts, as the HD2 branch does
            // through its initializer.
            var cps = new CpsHelper.Spec.H1Cps();
            cps.InitSerialOperationStream();
            cps.UpdateProgress = progress;
            cps.ReadDataByTypeNum(com, type);
        }

        public static async Task WriteDataByTypeNum(string com, string spec, int type, Func<string, int, int, Task> progress)
        {
            if (spec == "HD2")
            {
                var hd2 = new CpsHelper.Spec.HD2Cps { UpdateProgress = progress };
                hd2.InitSerialOperationStream();
                // The count and the contacts, as many bytes as the read takes back.
                var list = (List<HD2_AddrBookContact>)RDTP_RRCP_ReadAndWrite.hashTable["HD2_AddressBookConacts"];
                // The table entry must hold a List<HD2_AddrBookContact>, which a prior HD2 read
                // puts there; the cast throws for any other type. For 3 contacts the slice keeps
                // the first 4 + 3 × ByteItemLen bytes of the serialized list, and a range past the
                // array's end throws.
                await hd2.WriteDataByTypeNum(com, list.ToByteArrayFromList()[..(4 + list.Count * HD2_AddrBookContact.ByteItemLen)]);
                return;
            }
            var cps = new CpsHelper.Spec.H1Cps();
            cps.InitSerialOperationStream();
            cps.UpdateProgress = progress;
            cps.WriteDataByTypeNum(com);
        }

        /// <summary>
        /// stepCode passes straight to the model. Nothing is sent for an unknown spec or an empty
        /// path, and the stream is opened only once the path check passes.
        /// </summary>
        public static async Task WriteBytebaseData(string com, string spec, string filePath, int stepCode, Func<string, int, int, Task> progress)
        {
            var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
            if (type != null)
            {
                var cps = Activator.CreateInstance(type) as ICps;
                if (!string.IsNullOrEmpty(filePath))
                {
                    cps!.InitSerialOperationStream();
                    cps.UpdateProgress = progress;
                    await cps!.WriteBytebaseData(com, filePath, stepCode);
                }
            }
        }

        /// <summary>
        /// Only exactly "HA1UV" takes its own branch; every other spec uses H1Cps with the caller's
        /// imgType.
        /// </summary>
        public static async Task WritePowerOnImage(string com, string spec, int imgType, byte[] imageBuffer, Func<string, int, int, Task> progress)
        {
            if (spec == "HA1UV")
            {
                var ha1uv = new CpsHelper.Spec.HA1UVCps();
                ha1uv.InitSerialOperationStream();
                ha1uv.UpdateProgress = progress;
                // HA1UV takes only a type 99 (0x63) answer as a picture page written (HA1UVCps.HandleReciverFeedbackEvent).
                ha1uv.WritePowerOnImage(com, 99, imageBuffer);
                return;
            }
            var cps = new CpsHelper.Spec.H1Cps();
            cps.InitSerialOperationStream();
            cps.UpdateProgress = progress;
            cps.WritePowerOnImage(com, imgType, imageBuffer);

        }
        /// <summary>
        /// Uses the firmware stream at BaudRate, 115200 unless given, and keeps only Success from
        /// the result. An unknown spec or a failed lookup gives false.
        /// </summary>
        public static bool FirmwareHandShake(string com, string spec, string pwd = "",int BaudRate = 115200)
        {
            var cps = FirmwareNewCps(spec, BaudRate);
            if (cps != null)
                return Task.Run(() => cps.Handshake(com,pwd)).GetAwaiter().GetResult().Success;
            return false;
        }
        /// <summary>
        /// Works like NewCps but sets up the firmware stream. Any exception during lookup,
        /// construction or stream setup returns null instead of throwing.
        /// </summary>
        public static CpsHelper.Abstract.ICps FirmwareNewCps(string spec, int BaudRate = 115200)
        {
            try
            {
                var type = Type.GetType("CpsHelper.Spec." + spec + "Cps,CpsHelper");
                if (type != null)
                {
                    var cps = Activator.CreateInstance(type) as ICps;
                    cps!.InitSerialFirmwareStream(BaudRate);
                    return cps;
                }
            }
            catch (Exception e)
            {

            }
            return null;
        }
        /// <summary>
        /// Builds H1Cps directly and runs DownFirawareHandshake off the caller's context, as
        /// HandShake does. An exception from the handshake gives false, while one from stream
        /// setup, which sits outside the try, reaches the caller.
        /// </summary>
        public static bool DownHandshake(string com, string spec, string pwd = "",int BaudRate = 115200)
        {
            var cps = new CpsHelper.Spec.H1Cps();
            cps.InitSerialFirmwareStream(BaudRate);
            try
            {
                if (cps != null)
                    return Task.Run(() => cps.DownFirawareHandshake(com, pwd)).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
            }
      

            return false;
        }
        /// <summary>
        /// Exceptions are caught and reported as -1 through DownloadProgress. The caller sees
        /// progress only through DownloadProgress.
        /// </summary>
        public static void DownFirmware(string com, string filePath, Func<int,Task> DownloadProgress,int BaudRate = 115200)
        {
            try
            {
                // Firmware download always goes through H1Cps, with the firmware stream at the
                // given baud rate.
                var cps = new CpsHelper.Spec.H1Cps();
                cps.InitSerialFirmwareStream(BaudRate);
                cps.DownFirmware(com, filePath, DownloadProgress);
            }
            catch (Exception e)
            {
                DownloadProgress?.Invoke(-1);
            }
        }

    }
}
