using System.IO;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Installer
{
    /// <summary>
    /// Reads facts about an executable or DLL from its PE header.
    /// </summary>
    public static class ExecutableFileInformation
    {
        private const ushort IMAGE_FILE_MACHINE_IA64 = 0x200;
        private const ushort IMAGE_FILE_MACHINE_AMD64 = 0x8664;
        private const ushort IMAGE_FILE_MACHINE_ARM64 = 0xAA64;

        /// <summary>
        /// Whether the file is built for a 64-bit machine, by the machine type in its COFF header.
        /// Throws when the file is missing or is no PE file.
        /// </summary>
        public static bool Is64Bit(string path)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                if (reader.ReadUInt16() != 0x5A4D)
                    throw new InvalidDataException(path + " is not an executable file.");

                // The DOS header ends with the offset of the PE signature.
                reader.BaseStream.Position = 0x3C;
                reader.BaseStream.Position = reader.ReadInt32();
                if (reader.ReadUInt32() != 0x00004550)
                    throw new InvalidDataException(path + " is not an executable file.");

                ushort machine = reader.ReadUInt16();
                return machine == IMAGE_FILE_MACHINE_AMD64 || machine == IMAGE_FILE_MACHINE_IA64 || machine == IMAGE_FILE_MACHINE_ARM64;
            }
        }
    }
}
