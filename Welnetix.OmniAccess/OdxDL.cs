/*
 * Declares the managed side of a native library: option and message constants, fixed-layout
 * classes and one struct that the marshaler copies to and from native memory, and imports that
 * each use StdCall and the Ansi character set. A few managed wrappers sit on top of the imports.
 * GetSelectItem and Translate each create a native status handle with NewStatus, pass it to one
 * import, read any error through OdxOA.Status, and release the handle with DeleteStatus in a
 * finally block. CSR passes a value's raw bytes through CSRB and reads them back. Option words are
 * built from the two-bit pairs below and passed as ulong to the optimization imports.
 */
namespace Welnetix.OmniAccess;

using System;
using System.Runtime.InteropServices;
using System.Text;

public static class OdxDL
{
    /// <summary>
    /// These are const fields, so other assemblies copy their values in when they compile, and
    /// changing a value here takes effect there only after those callers are rebuilt.
    /// </summary>
    public const int DL_MSG_FILE_DOESNT_EXIST = 10117;
    public const int DL_MSG_UNABLE_TO_SENDMAIL = 10241;
    public const int DL_MSG_LICENSE_VALIDATION_FAILED = 10247;
    public const int DL_MSG_LICENSE_TRANSFER_FAILED = 10257;
    public const int DL_MSG_SOCKET_ERROR = 17820;

    /// <summary>
    /// Values for the role argument of ParseConnectionString, which takes it as a plain int;
    /// nothing in that signature limits it to these two values.
    /// </summary>
    public const int DL_CONNECTION_ROLE_CLIENT = 1;
    public const int DL_CONNECTION_ROLE_SERVER = 2;

    /// <summary>
    /// Each option uses two adjacent bits: the even bit requests the feature and the next bit
    /// disables it; a value with neither bit set leaves that option as it is.
    /// </summary>
    public const ulong DL_OPTIMIZATION_NONE                 = 0x0000000000000000UL;
    /// <summary>
    /// Pairs are combined with bitwise OR. For example, VERIFY | NO_HDC is 0x1 | 0x8 = 0x9, which
    /// asks for verification, turns HDC off and leaves every other pair untouched.
    /// </summary>
    public const ulong DL_OPTIMIZATION_VERIFY               = 0x0000000000000001UL;
    public const ulong DL_OPTIMIZATION_NO_VERIFY            = 0x0000000000000002UL;
    public const ulong DL_OPTIMIZATION_HDC                  = 0x0000000000000004UL;
    public const ulong DL_OPTIMIZATION_NO_HDC               = 0x0000000000000008UL;
    public const ulong DL_OPTIMIZATION_MDKQUAL              = 0x0000000000000010UL;
    public const ulong DL_OPTIMIZATION_NO_MDKQUAL           = 0x0000000000000020UL;
    public const ulong DL_OPTIMIZATION_ASKQUAL              = 0x0000000000000040UL;
    public const ulong DL_OPTIMIZATION_NO_ASKQUAL           = 0x0000000000000080UL;
    public const ulong DL_OPTIMIZATION_ASKORDERBY           = 0x0000000000000100UL;
    public const ulong DL_OPTIMIZATION_NO_ASKORDERBY        = 0x0000000000000200UL;
    public const ulong DL_OPTIMIZATION_AGGREGATION          = 0x0000000000000400UL;
    public const ulong DL_OPTIMIZATION_NO_AGGREGATION       = 0x0000000000000800UL;
    public const ulong DL_OPTIMIZATION_ASKLINK              = 0x0000000000001000UL;
    public const ulong DL_OPTIMIZATION_NO_ASKLINK           = 0x0000000000002000UL;
    public const ulong DL_OPTIMIZATION_ASKRETRIEVAL         = 0x0000000000004000UL;
    public const ulong DL_OPTIMIZATION_NO_ASKRETRIEVAL      = 0x0000000000008000UL;
    public const ulong DL_OPTIMIZATION_STARSCHEMA           = 0x0000000000010000UL;
    public const ulong DL_OPTIMIZATION_NO_STARSCHEMA        = 0x0000000000020000UL;
    public const ulong DL_OPTIMIZATION_PRIKEY               = 0x0000000000040000UL;
    public const ulong DL_OPTIMIZATION_NO_PRIKEY            = 0x0000000000080000UL;
    public const ulong DL_OPTIMIZATION_DISTINCT_KEY         = 0x0000000000100000UL;
    public const ulong DL_OPTIMIZATION_NO_DISTINCT_KEY      = 0x0000000000200000UL;
    public const ulong DL_OPTIMIZATION_MDKLINK              = 0x0000000000400000UL;
    public const ulong DL_OPTIMIZATION_NO_MDKLINK           = 0x0000000000800000UL;
    public const ulong DL_OPTIMIZATION_CACHEQUAL            = 0x0000000001000000UL;
    public const ulong DL_OPTIMIZATION_NO_CACHEQUAL         = 0x0000000002000000UL;
    public const ulong DL_OPTIMIZATION_ROLLUP               = 0x0000000004000000UL;
    public const ulong DL_OPTIMIZATION_NO_ROLLUP            = 0x0000000008000000UL;
    public const ulong DL_OPTIMIZATION_UNRESTRICTEDQUAL     = 0x0000000010000000UL;
    public const ulong DL_OPTIMIZATION_NO_UNRESTRICTEDQUAL  = 0x0000000020000000UL;
    public const ulong DL_OPTIMIZATION_CACHEHDC             = 0x0000000040000000UL;
    public const ulong DL_OPTIMIZATION_NO_CACHEHDC          = 0x0000000080000000UL;
    /// <summary>
    /// The SORTMERGE pair sits at bits 32 and 33, above the range of a 32-bit int, which is why
    /// every constant and every optimization parameter is a ulong.
    /// </summary>
    public const ulong DL_OPTIMIZATION_SORTMERGE            = 0x0000000100000000UL;
    public const ulong DL_OPTIMIZATION_NO_SORTMERGE         = 0x0000000200000000UL;

    /// <summary>
    /// The default mask sets exactly one bit of each VERIFY/NO_VERIFY style pair, so every option
    /// has a definite on or off setting; for example, the low nibble 4 selects HDC and leaves both
    /// VERIFY bits clear.
    /// </summary>
    public const ulong DL_DEFAULT_OPTIMIZATION              = 0x0000000165655554UL;

    /// <summary>
    /// The layout and the fixed string sizes must match the native struct exactly; changing a
    /// SizeConst or the field order shifts every field that follows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FileInfo
    {
        /// <summary>
        /// The class sets no CharSet, so these strings marshal as Ansi: each takes 256 bytes in the
        /// native struct and holds at most 255 characters, and longer text is cut off when
        /// marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string originalName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string translatedName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string realPath;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string hardPath;

        /// <summary>
        /// The four strings take 4 × 256 = 1024 bytes, so volsn starts at byte 1024, and each
        /// following int takes 4 bytes.
        /// </summary>
        public int volsn;

        public int fileidxh;

        public int fileidxl;

        public int type;

        public int path_type;

        public int drive_type;

        public int symlink;

        public int read_access;

        public int write_access;

        /// <summary>
        /// After the nine ints the offset is 1024 + 36 = 1060, and default packing aligns a long to
        /// 8 bytes, so the marshaler inserts 4 bytes and created starts at 1064.
        /// </summary>
        public long created;

        public long modified;

        public long accessed;

        public long eof;

        /// <summary>
        /// The four longs end at 1064 + 32 = 1096, and checksum ends at 1100. The total size is
        /// rounded up to a multiple of 8, giving 1104 bytes.
        /// </summary>
        public uint checksum;
    }

    /// <summary>
    /// Pack = 2 must match the native packing, because the int after the odd-length string fields
    /// would otherwise be realigned.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class LicenseRequest
    {
        /// <summary>
        /// Because of Pack = 2, no field is aligned to more than 2 bytes, so each offset is simply
        /// the sum of the sizes of the fields before it.
        /// </summary>
        public int reqLicType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string reqLicTypeName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 44)]
        public string company;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 44)]
        public string contact;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string phone;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string email;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string requestDate;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
        public string odxVersion;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string timestamp;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 68)]
        public string config;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string hardware;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
        public string physicalMemory;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string processors;

        /// <summary>
        /// totalCores starts at byte 1128: 4 bytes for reqLicType plus the twelve string sizes
        /// before it (32+44+44+24+256+32+36+32+68+260+36+260).
        /// </summary>
        public int totalCores;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string operatingSystem;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string nodeName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 68)]
        public string serverID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 68)]
        public string systemboardID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 68)]
        public string operatingSystemID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string welnetixSystemID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string welnetixHome;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string welnetixRegistry;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string licensee;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 44)]
        public string licType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 44)]
        public string licValidation;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 44)]
        public string licExpiration;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 44)]
        public string licCode;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string licStatus;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 44)]
        public string reqLicCode;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 44)]
        public string reqLicExpiration;
    }

    /// <summary>
    /// Holds only seven fixed Ansi strings totalling 42+42+24+256+32+32+32 = 460 bytes, so Pack = 2
    /// moves no field here. It is passed [In, Out] to WebTransferLicense, so values the native side
    /// writes come back into the same object.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class LicenseTransfer
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
        public string company;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
        public string contact;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string phone;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string email;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string licenseType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string transferDate;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string effectiveDate;
    }

    /// <summary>
    /// GetSysinfo takes this class [In, Out] and returns nothing, so the caller allocates an
    /// instance and reads every result from its fields after the call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class Sysinfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string hardware;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string hardwareVendor;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string hardwareModel;

        /// <summary>
        /// With Pack = 2 and three 256-byte strings before it, this int starts at byte 768.
        /// </summary>
        public int hardwareAddressSize;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string hardwareID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string serverID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string systemboardID;

        public int totalMemory;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string processors;

        public int totalProcessors;

        public int totalCores;

        public int totalLogicalProcessors;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string operatingSystem;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string operatingSystemName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string operatingSystemVersion;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string operatingSystemID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)]
        public string nodename;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string fullNodename;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string welnetixSysID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string login;

        public int pid;

        public uint tid;

        public int endian;

        public int filelimit;

        public int memlimit;

        public int compilationAddressSize;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string configuration;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string cwd;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string tempdir;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string welnetixHome;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string welnetixLibs;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string welnetixRegistry;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string welnetixEnvironment;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string odbcDriver;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string odbcVersion;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string program;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string args;

        /// <summary>
        /// Each of the three path-list strings takes 8192 bytes natively and holds at most 8191
        /// characters. Together they make up 24576 bytes of the struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192)]
        public string path;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192)]
        public string libpath;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192)]
        public string classpath;
    }

    /// <summary>
    /// Pack = 1 with single-byte bool means no implicit padding; the trailing short pads the struct
    /// to the size the native side expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Connection
    {
        /// <summary>
        /// I1 makes bool a single byte. The default bool marshaling is a 4-byte Win32 BOOL, which
        /// would shift every later field by 3 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool brackets;

        /// <summary>
        /// Connection is a value type, unlike the classes above, so ParseConnectionString takes it
        /// by ref to let native writes reach the caller's variable.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string user;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string password;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string host;

        /// <summary>
        /// With Pack = 1, port starts at byte 1 + 33 + 33 + 65 = 132, an offset that is not a
        /// multiple of 4.
        /// </summary>
        public int port;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string pool;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string filename;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string node;

        /// <summary>
        /// ByValTStr sizes include the terminator, so options holds at most 256 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string options;

        /// <summary>
        /// The fields before padding total 938 bytes, and this 2-byte field brings the struct to
        /// 940.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short padding;
    }

    /// <summary>
    /// The status handle remains owned by the caller; it is only read here.
    /// </summary>
    public static string GetErrorMessage(IntPtr status)
    {
        OdxOA.Status s = new OdxOA.Status(status);
        return s.ErrorMessage;
    }

    /// <summary>
    /// CSRB runs on the four bytes of the value, and those bytes are read back as the same type.
    /// </summary>
    public static uint CSR(uint value)
    {
        // The value is scrambled in place as its raw bytes, so the result depends on the machine's
        // byte order as reported by BitConverter.
        byte[] b = BitConverter.GetBytes(value);
        CSRB(b, b.Length);
        return BitConverter.ToUInt32(b, 0);
    }

    /// <summary>
    /// Mirrors the uint overload. Given the same bit pattern, both overloads return the same bits,
    /// only read back as a signed value.
    /// </summary>
    public static int CSR(int value)
    {
        byte[] b = BitConverter.GetBytes(value);
        CSRB(b, b.Length);
        return BitConverter.ToInt32(b, 0);
    }

    public static string GetSelectItem(string sql, string options, int itemNumber)
    {
        // 1024 characters is the first attempt's size. A longer item takes the retry path below,
        // which costs a second native call.
        StringBuilder buffer = new StringBuilder(1024);
        // NewStatus is called before the try, so the finally block only ever runs with a handle
        // that was actually created.
        IntPtr status = NewStatus();
        try
        {
            // A nonzero return is taken to mean the 1024-character buffer was too small, and the
            // call is retried once with a larger buffer.
            if (GetSelectItem(sql, options, status, itemNumber, buffer.Capacity, buffer) != 0)
            {
                OdxOA.Status s = new OdxOA.Status(status);
                // The first call reports the required length through the status info field; two
                // extra characters leave room for the terminator and one spare, so a reported 1500
                // gives a capacity of 1502.
                buffer.Capacity = s.info + 2;
                // The retry passes the same SQL, options and item number, and differs only in the
                // enlarged capacity.
                if (GetSelectItem(sql, options, status, itemNumber, buffer.Capacity, buffer) != 0)
                {
                    // The status object is refreshed from the native status before reading the
                    // message, because the second call may have overwritten the first call's
                    // error.
                    s.CopyFrom(status);
                    throw new Exception(s.ErrorMessage);
                }
            }
        }
        finally
        {
            // The native status is always released here, even when the second call throws.
            DeleteStatus(status);
        }
        // The marshaler sets the builder's length from the native null-terminated text, so
        // ToString returns only the item and not the unused capacity.
        return buffer.ToString();
    }

    /// <summary>
    /// Returns the native result code. Zero with buf replaced means success; nonzero leaves buf as
    /// it was.
    /// </summary>
    public static int Translate(ref string buf)
    {
        int retValue = 0;
        // Starting at IntPtr.Zero lets the finally block tell whether NewStatus ever returned a
        // handle.
        IntPtr status = IntPtr.Zero;
        try
        {
            // The status is made inside the try, so a missing library is caught below too.
            status = NewStatus();
            StringBuilder buffer = new StringBuilder(2048);
            // Appending a null string adds nothing, so a null buf is translated as an empty string
            // and buf becomes that result on success.
            buffer.Append(buf);

            // Translation happens in place within a 2048-character buffer; input longer than that
            // has no extra room for growth.
            retValue = Translate(buffer, buffer.Capacity, status);
            // A nonzero code is returned at once; the finally block still releases the status on
            // this path.
            if (retValue != 0)
            {
                return retValue;
            }

            // The caller's string changes only on success; when the library is missing, buf stays
            // as it was and 0 is returned.
            buf = buffer.ToString();
        }
        catch (DllNotFoundException)
        {
            // Do Nothing.
        }
        finally
        {
            // This guard skips DeleteStatus when NewStatus never ran or threw
            // DllNotFoundException.
            if (status != IntPtr.Zero)
                DeleteStatus(status);
        }

        return retValue;
    }

    /// <summary>
    /// The current settings are passed by reference and updated in place. The call has neither a
    /// status handle nor a return code, so it reports no errors.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_apply_optimization", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern void ApplyOptimization(ulong reqOptions, ref ulong reqSettings);

    /// <summary>
    /// outputMaxsize tells the native side how many bytes outputBuffer can take. outputSize is
    /// written back through an out parameter, so that value, not the array length, says how many
    /// bytes are filled.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_base64_decode", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int Base64Decode(
        string inputBuffer,
        int inputSize,
        IntPtr status,
        int outputMaxsize,
        byte[] outputBuffer,
        out int outputSize);

    [DllImport("odxdl.dll", EntryPoint = "dl_base64_encode", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int Base64Encode(
        byte[] input,
        int input_size,
        IntPtr status,
        int outputMaxsize,
        StringBuilder output,
        out int outputSize);

    /// <summary>
    /// A byte array is blittable, so the marshaler pins it and the native code changes the caller's
    /// array directly. CSR relies on this when it reads b back after the call.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_csrb", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern void CSRB(byte[] input, int lgth);

    /// <summary>
    /// inputBuffer is a char array marshaled with the Ansi character set, so its characters reach
    /// the native side as converted single bytes.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_data_convert", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int ConvertData(
        char[] inputBuffer,
        int inputType,
        int inputSize,
        StringBuilder outputBuffer,
        int outputType,
        int outputSize,
        int options);

    [DllImport("odxdl.dll", EntryPoint = "dl_decrypt", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int Decrypt(
        byte[] inputBuffer,
        int inputSize,
        string options,
        IntPtr status,
        uint[] key,
        byte[] outputBuffer);

    /// <summary>
    /// As with Decrypt, no output size is passed, so the caller must allocate outputBuffer large
    /// enough before the call.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_encrypt", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int Encrypt(
        byte[] inputBuffer,
        int inputSize,
        string options,
        IntPtr status,
        uint[] key,
        byte[] outputBuffer);

    /// <summary>
    /// For a string return value, the marshaler copies the native text into a managed string and
    /// then frees the returned pointer with CoTaskMemFree.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_fmt_int", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern string FormatInteger(int value);

    [DllImport("odxdl.dll", EntryPoint = "dl_getpid", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int GetPid();

    /// <summary>
    /// No buffer size is passed for licenseCode, so its capacity must be set before the call.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_license_generate", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int GenerateLicense(string inputBuffer, StringBuilder licenseCode, IntPtr status);

    [DllImport("odxdl.dll", EntryPoint = "dl_license_request_delete", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int DeleteLicenseRequest(int requestId, IntPtr status);

    [DllImport("odxdl.dll", EntryPoint = "dl_license_transfer_delete", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int DeleteTransferDate(int licenseId, IntPtr status);

    /// <summary>
    /// The request object is marshaled in and copied back out, so fields the native side fills are
    /// visible afterwards, and requestId comes back through an out parameter.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_license_web_request", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int WebRequestLicense(
        byte[] inputBuffer,
        int inputSize,
        IntPtr status,
        [In, Out] LicenseRequest request,
        out int requestId);

    /// <summary>
    /// As with WebRequestLicense, the transfer object is copied in and back out, and licenseId is
    /// returned through an out parameter.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_license_web_transfer", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int WebTransferLicense(
        byte[] inputBuffer,
        int inputSize,
        IntPtr status,
        [In, Out] LicenseTransfer transfer,
        out int licenseId);

    [DllImport("odxdl.dll", EntryPoint = "dl_license_web_validate", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int WebValidateLicense(
        byte[] inputBuffer,
        int inputSize,
        IntPtr status,
        int outputMaxSize,
        byte[] outputBuffer,
        out int outputSize);

    /// <summary>
    /// The managed GetSelectItem overload calls this import, passing the builder's capacity as
    /// bufferSize.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_node_select_item", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int GetSelectItem(
        string sql,
        string options,
        IntPtr status,
        int itemNumber,
        int bufferSize,
        StringBuilder buffer);

    /// <summary>
    /// size gives the capacity of the options builder. The text produced for settings is written
    /// into that builder.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_optimization_string", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int FormatOptimization(ulong settings, StringBuilder options, int size, IntPtr status);

    /// <summary>
    /// settings is passed by ref, so the parsed value replaces the caller's variable.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_optimization_value", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int ParseOptimization(ref ulong settings, string options, IntPtr status);

    /// <summary>
    /// role takes DL_CONNECTION_ROLE_CLIENT or DL_CONNECTION_ROLE_SERVER as an int. The parsed
    /// fields are written into the Connection passed by ref.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_parse_connection_string", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int ParseConnectionString(
        string connectionString,
        ref Connection connection,
        int role,
        IntPtr status);

    [DllImport("odxdl.dll", EntryPoint = "dl_rand", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int Rand();

    [DllImport("odxdl.dll", EntryPoint = "dl_srand", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int InitRand(int seed);

    /// <summary>
    /// The two CopyStatus overloads differ only in argument order: an IntPtr target with a managed
    /// source binds one entry point, and a managed target with an IntPtr source binds the other.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_status_copy_from_oastatus", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern void CopyStatus(IntPtr target, [In, Out] OdxOA.Status source);

    [DllImport("odxdl.dll", EntryPoint = "dl_status_copy_to_oastatus", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern void CopyStatus([In, Out] OdxOA.Status target, IntPtr source);

    /// <summary>
    /// Releases a handle obtained from NewStatus. The wrappers above call it once per handle,
    /// inside finally.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_status_delete", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern void DeleteStatus(IntPtr status);

    /// <summary>
    /// Each returned handle needs exactly one matching DeleteStatus call, as the wrappers above do.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_status_new", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern IntPtr NewStatus();

    [DllImport("odxdl.dll", EntryPoint = "dl_sysinfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern void GetSysinfo([In, Out] Sysinfo buffer);

    /// <summary>
    /// size is the buffer's capacity, and the translated text is written back into the same
    /// builder.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_translate", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int Translate(StringBuilder buffer, int size, IntPtr status);

    /// <summary>
    /// size is passed separately from source, and the result goes into the target builder, whose
    /// capacity must be set by the caller.
    /// </summary>
    [DllImport("odxdl.dll", EntryPoint = "dl_trim_filename", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
    public static extern int TrimFilename(string source, int size, StringBuilder target);
}
