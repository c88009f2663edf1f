/*
 * Decides whether a source name may be paired with a target name by searching a list file, either
 * plain text or decrypted through the native managed_tdes_dec. Comparisons are case-insensitive
 * because both sides are upper-cased. decryptData turns the encrypted bytes into '|'-separated
 * records, which readWhiteListParser then scans.
 */
using System;
using System.Linq;
using System.Text;

using System.Data;
using System.Runtime.InteropServices;

using System.IO;
using System.Management;

namespace SFC1200_HDFT
{
    class whiteListCheck
    {
        [DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void RtlZeroMemory(IntPtr dst, int length);

        [DllImport("managed_tdes.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int managed_tdes_dec(IntPtr enc_buf, uint enc_buf_len, IntPtr out_buf);


        [DllImport("managed_tdes.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int managed_tdes_enc(IntPtr org_buf, uint org_buf_len, IntPtr out_buf);
        /// <summary>
        /// Each line reads "source:target:target...", and j starts at 1 to skip the source field.
        /// Entries are not trimmed, so "PC1: B" does not match "B". Example: line "PC1:A:B" with
        /// source "pc1" and target "b" returns true.
        /// </summary>
        public bool readWhiteList(string strFileName, string strSource, string strTarget)
        {
            string[] arrLine = File.ReadAllLines(strFileName);
            if (arrLine.Length > 0)
            {
                for (int i = 0; i < arrLine.Length; i++)
                {
                    string[] arrData = arrLine[i].Split(':');
                    if (arrData[0].ToUpper() == strSource.ToUpper())
                    {
                        int len = arrData.Count();
                        for (int j = 1; j < len; j++)
                        {
                            if (arrData[j].ToUpper() == strTarget.ToUpper())
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Records are "source:target, target" and are split on '|' by decryptData. Example: record
        /// "PC1:A, b" with target "B" splits to ["A", " b"], trims to "b", and upper-casing gives a
        /// match.
        /// </summary>
        public bool readWhiteListParser(string strFileName, string strSource, string strTarget)
        {
            byte[] arr = File.ReadAllBytes(strFileName);
            string[] arrLine = decryptData(arr);

            if (arrLine.Length > 0)
            {
                for (int i = 0; i < arrLine.Length; i++)
                {
                    string[] arrData = arrLine[i].Split(':');
                    if (arrData[0].ToUpper() == strSource.ToUpper())
                    {
                        // Only the text after the first ':' is searched, so a record whose source
                        // matches must contain a colon for arrData[1] to exist.
                        string[] arr1 = arrData[1].Split(',');
                        int len = arr1.Count();
                        for (int j=0; j < len; j++)
                        {
                            arr1[j] = arr1[j].Trim();
                            if (arr1[j].ToUpper() == strTarget.ToUpper())
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private string[] decryptData(byte[] indata)
        {
            int inSize = indata.Length;
            IntPtr inBuf = Marshal.AllocHGlobal(inSize);
            // The output buffer has the same size as the input, so the decrypted data must not be
            // longer than the encrypted bytes.
            IntPtr outBuf = Marshal.AllocHGlobal(inSize);
            Marshal.Copy(indata, 0, inBuf, inSize);

            managed_tdes_dec(inBuf, (uint)inSize, outBuf);

            byte[] decBuf = new byte[inSize];
            Marshal.Copy(outBuf, decBuf, 0, inSize);

            // TrimEnd drops the zero bytes left in the buffer's tail after the decrypted text.
            var tempStr = Encoding.UTF8.GetString(decBuf, 0, inSize).TrimEnd('\0');
            var retData = tempStr.Split('|');

            Marshal.FreeHGlobal(inBuf);
            Marshal.FreeHGlobal(outBuf);
            return retData;
        }
    }
}
