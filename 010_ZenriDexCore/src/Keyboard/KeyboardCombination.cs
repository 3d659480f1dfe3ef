/*
 * Represents a hotkey as one non-modifier Keys value plus a set of KeyModifiers flags, and
 * converts between that and text such as "Ctrl+Shift+K". Parsing takes the last plus-separated
 * part as the key and every earlier part as a modifier alias. ToString writes canonical modifier
 * names in ascending enum value order, so Normalize turns any accepted spelling into one form.
 * Equality compares key and modifiers, and the hash comes from the text form, so equal
 * combinations group and look up together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZenriDex.Core.Keyboard
{
    public class KeyboardCombination
    {
        private Keys _key;

        public KeyboardCombination(Keys key, KeyModifiers modifier)
        {
            Key = key;
            Modifier = modifier;
        }

        /// <summary>
        /// Leaves Key and Modifier at their default values; TryParse fills such an instance in
        /// place.
        /// </summary>
        public KeyboardCombination()
        {
        }

        public Keys Key
        {
            get => _key;
            set
            {
                // Bare modifier keys cannot be the main key; TryParse relies on this
                // ArgumentException to reject text like "Ctrl+Shift", whose last part parses as
                // Keys.Shift.
                if (BlacklistedKeys.Contains(value))
                {
                    throw new ArgumentException("The key is not supported as the action key in a hotkey", nameof(value));
                }

                _key = value;
            }
        }

        public KeyModifiers Modifier { get; set; }

        public static KeyboardCombination Parse(string text)
        {
            if (TryParse(text, out var combination))
            {
                return combination;
            }

            throw new ArgumentException("Could not parse keyboard combination from text.", nameof(text));
        }

        /// <summary>
        /// Tries to parse the text into a keyboard combination.
        /// 
        /// Texts that cannot be parsed, like mouse movement hotkeys, will return <see langword="false"/>.
        /// </summary>
        /// <param name="text">The text to parse</param>
        /// <param name="combination">The combination, if successfully parsed</param>
        /// <returns><see langword="true"/> if the text is a valid key combination and successfully parsed, <see langword="false"/> otherwise</returns>
        public static bool TryParse(string text, out KeyboardCombination combination)
        {
            text = text ?? string.Empty;
            combination = new KeyboardCombination();
            // Empty pieces are dropped, so "Ctrl++K" and "Ctrl+K+" both read as Ctrl and K;
            // reversing puts the key first. The query is lazy and runs again for each Any, First
            // and Skip below.
            var parts = text
                .Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim().ToLowerInvariant())
                .Reverse();

            // Null, empty or plus-only text ends here with false.
            if (!parts.Any())
            {
                return false;
            }

            // Enum.TryParse also accepts numeric strings, so "65" becomes Keys.A.
            if (Enum.TryParse<Keys>(parts.First(), true, out var key))
            {
                try
                {
                    combination.Key = key;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            try
            {
                // Every part after the key must be a lower-case alias; an unknown one makes the
                // indexer throw KeyNotFoundException, which turns the whole parse into false.
                // Repeats are OR-ed, so "ctrl+control+k" is simply Control with K.
                combination.Modifier = parts
                    .Skip(1)
                    .Select(p => ParseKeyModifiers[p])
                    .Aggregate(KeyModifiers.None, (prev, curr) => prev | curr);
            }
            catch (KeyNotFoundException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Throws ArgumentException for text that does not parse.
        /// </summary>
        public static string Normalize(string text) => Parse(text).ToString();

        public override bool Equals(object obj)
        {
            // Null or another type gives false, because the null-conditional yields a null that
            // never equals Key.
            return (obj as KeyboardCombination)?.Key == Key
                && (obj as KeyboardCombination)?.Modifier == Modifier;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            // Input order is lost, so "Shift+Ctrl+K" and "ctl+shft+k" print the same text.
            foreach (KeyModifiers modifier in Enum.GetValues(typeof(KeyModifiers)))
            {
                if (modifier != KeyModifiers.None && Modifier.HasFlag(modifier))
                {
                    builder.Append(Enum.GetName(typeof(KeyModifiers), modifier) + "+");
                }
            }

            builder.Append(Enum.GetName(typeof(Keys), Key));
            return builder.ToString();
        }

        public override int GetHashCode()
        {
            // Consistent with Equals, since ToString depends only on Key and Modifier.
            return ToString().GetHashCode();
        }

        /// <summary>
        /// All codes for Alt, Shift, Windows and Control keys; these may only appear as modifiers.
        /// </summary>
        private static readonly IList<Keys> BlacklistedKeys = new List<Keys>
        {
            Keys.Alt, Keys.Menu, Keys.LMenu, Keys.RMenu, // alt
            Keys.Shift, Keys.ShiftKey, Keys.LShiftKey, Keys.RShiftKey, // shift
            Keys.LWin, Keys.RWin, // windows
            Keys.Control, Keys.RControlKey, Keys.LControlKey, Keys.ControlKey, // control
        };

        /// <summary>
        /// Keys must stay lower case, because TryParse lower-cases each part before the lookup.
        /// </summary>
        private static readonly IDictionary<string, KeyModifiers> ParseKeyModifiers = new Dictionary<string, KeyModifiers>
        {
            { "win", KeyModifiers.Windows },
            { "windows", KeyModifiers.Windows },
            { "window", KeyModifiers.Windows },
            { "ctl", KeyModifiers.Control },
            { "ctrl", KeyModifiers.Control },
            { "control", KeyModifiers.Control },
            { "shift", KeyModifiers.Shift },
            { "shft", KeyModifiers.Shift },
            { "alt", KeyModifiers.Alt },
            { "menu", KeyModifiers.Alt },
        };
    }
}
