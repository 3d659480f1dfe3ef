/*
 * Describes one shim entry: an id, descriptions keyed by string, icon and info URIs,
 * window-handling flags, and lists of window-class and process names.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace ZenriDex.DTO
{
    public class Shim
    {
        /// <summary>
        /// Both lists start as empty arrays, so they are non-null by default; Descriptions and
        /// IconPaths stay null until set.
        /// </summary>
        public Shim()
        {
            this.WindowClasses = new string[0];
            this.Processes = new string[0];
        }

        public string Id { get; set; }
        public IDictionary<string, ShimDescription> Descriptions { get; set; }
        public IEnumerable<Uri> IconPaths { get; set; }
        public Uri Url { get; set; }
        public bool CanDisable { get; set; }
        public bool DefaultEnabled { get; set; }
        public bool Ignore { get; set; }
        public bool DisableSubclassing { get; set; }
        public bool DisableSnapping { get; set; }
        public bool UseMoveWindow { get; set; }
        public bool EmulatesMaximize { get; set; }
        public IEnumerable<string> WindowClasses { get; set; }
        public IEnumerable<string> Processes { get; set; }
    }
}
