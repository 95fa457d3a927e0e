using System;
using System.Collections.Generic;
using System.Windows;

namespace Talretec.Controls
{
    /// <summary>
    /// A ResourceDictionary that loads each source once and shares it: a later dictionary with
    /// the same Source merges the one already loaded.
    /// </summary>
    public class SharedResourceDictionary : ResourceDictionary
    {
        public static readonly Dictionary<Uri, ResourceDictionary> SharedDictionaries = new Dictionary<Uri, ResourceDictionary>();

        private Uri sourceUri;

        public new Uri Source
        {
            get { return this.sourceUri; }
            set
            {
                this.sourceUri = value;
                ResourceDictionary dic;
                if (!SharedDictionaries.TryGetValue(value, out dic))
                {
                    base.Source = value;
                    SharedDictionaries.Add(value, this);
                }
                else
                {
                    MergedDictionaries.Add(dic);
                }
            }
        }
    }
}
