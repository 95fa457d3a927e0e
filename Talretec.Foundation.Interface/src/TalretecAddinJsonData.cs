/*
 * Defines data classes for add-in payloads. Every payload carries a Command string, and each
 * subclass adds one kind of data: a byte stream, a size, a path, an object string, metatags with a
 * range, a range with a save option, or command info.
 */
using System;
using System.Collections.Generic;

namespace Talretec.Foundation.Interface
{
    public class TalretecAddinJsonData
    {
        public string Command { get; set; }
    }

    public class TalretecAddinJsonStreamData : TalretecAddinJsonData
    {
        public List<byte> StreamData { get; set; }
    }


    public class TalretecAddinJsonSizeData : TalretecAddinJsonData
    {
        /// <summary>
        /// Width and Height are unsigned, so a negative size cannot be stored.
        /// </summary>
        public uint Width { get; set; }
        public uint Height { get; set; }
    }

    public class TalretecAddinJsonPathData : TalretecAddinJsonData
    {
        public string Path { get; set; }
    }

    public class TalretecAddinJsonObjectData : TalretecAddinJsonData
    {
        public string Object { get; set; }
    }

    public class TalretecAddinJsonMetatagData : TalretecAddinJsonData
    {
        public List<string> MetatagData { get; set; }
        public string Range { get; set; }
    }

    public class TalretecAddinJsonPickRangeDlgData : TalretecAddinJsonData
    {
        public string Range { get; set; }
        public int SaveOption { get; set; }
    }

    public class TalretecAddinJsonUtilInfoData : TalretecAddinJsonData
    {
        public string CommandInfo { get; set; }
    }
}
