// Stand-in for inkle's ink runtime (Ink.Runtime.Story and Choice), written from what
// DialogueManager calls. Plays compiled ink JSON: text, tags, glue, containers, diverts,
// choices and done/end. Leaves out variables and logic (a choice condition must be a
// literal, and a choice's start content can't divert back), once-only choices, tunnels,
// functions, threads, lists and save state.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Ink.Runtime
{
    public class Choice
    {
        public string text;
        internal readonly JArray container;
        internal readonly int index;

        internal Choice(string text, JArray container, int index)
        {
            this.text = text;
            this.container = container;
            this.index = index;
        }
    }

    public class Story
    {
        // Each container's parent and its index there (-1 when it is only reachable by name).
        private readonly Dictionary<JArray, (JArray parent, int index)> parents = new(ReferenceEqualityComparer.Instance);
        private readonly Stack<object> stack = new();
        private readonly JArray root;
        private JArray container; // null once the flow has stopped
        private int index;

        public bool canContinue => container != null && currentChoices.Count == 0;
        public List<string> currentTags { get; private set; } = new();
        public List<Choice> currentChoices { get; private set; } = new();

        public Story(string json)
        {
            // Only the root container is read here, so a missing or unsupported inkVersion goes
            // unchecked, unlike ink, which throws on either.
            root = (JArray)JObject.Parse(json.TrimStart('\uFEFF'))["root"];
            Map(root);
            container = root;
        }

        /// <summary>
        /// Unlike ink, which throws when Continue is called while canContinue is false, this stub
        /// does not check canContinue. It gives an empty string once the flow has stopped, and
        /// while choices wait it plays on from where the flow stands.
        /// </summary>
        public string Continue()
        {
            currentTags = new List<string>();
            StringBuilder line = new StringBuilder(), str = new StringBuilder(), tag = new StringBuilder();
            bool inStr = false, inTag = false, glue = false, lineDone = false;
            while (StepOut())
            {
                JToken item = container[index];
                string s = item.Type == JTokenType.String ? (string)item : null;
                // After the line's newline, play on only up to the next text or tag.
                if (lineDone && !inStr && (s == "#" || s != null && s.StartsWith("^") || item is JObject t && t["#"] != null))
                    break;
                index++;
                if (item is JArray inner) { container = inner; index = 0; }
                else if (item is JObject o) Command(o);
                else if (s == null) stack.Push(((JValue)item).Value);
                else if (s.StartsWith("^"))
                {
                    (inTag ? tag : inStr ? str : line).Append(s, 1, s.Length - 1);
                    if (!inTag && !inStr) glue = false;
                }
                else if (s == "\n") lineDone |= !inStr && !inTag && !glue && line.ToString().Trim().Length > 0;
                else if (s == "<>") { glue = true; lineDone = false; }
                else if (s == "str") { inStr = true; str.Clear(); }
                else if (s == "/str") { inStr = false; stack.Push(str.ToString()); }
                else if (s == "#") { inTag = true; tag.Clear(); }
                else if (s == "/#") { inTag = false; if (!inStr) currentTags.Add(tag.ToString().Trim()); }
                else if (s == "done" || s == "end") container = null;
            }
            string text = Regex.Replace(line.ToString(), " {2,}", " ").Trim();
            return lineDone ? text + "\n" : text;
        }

        public void ChooseChoiceIndex(int choiceIdx)
        {
            Choice choice = currentChoices[choiceIdx];
            (container, index) = (choice.container, choice.index);
            currentChoices = new List<Choice>();
        }

        private void Command(JObject o)
        {
            if (o["->"] != null)
            {
                (container, index) = Resolve((string)o["->"]);
            }
            else if (o["#"] != null) currentTags.Add(((string)o["#"]).Trim());
            else if (o["*"] != null)
            {
                int flags = (int?)o["flg"] ?? 0;
                bool show = (flags & 1) == 0 || !(Pop() is false or 0L or 0.0);
                string text = (flags & 4) != 0 ? $"{Pop()}" : "";
                if ((flags & 2) != 0) text = Pop() + text;
                (JArray c, int i) = Resolve((string)o["*"]);
                if (show) currentChoices.Add(new Choice(text.Trim(), c, i));
            }
        }

        // Running out of a named-only container or the root stops the flow.
        private bool StepOut()
        {
            while (container != null && index >= container.Count - 1)
            {
                if (parents.TryGetValue(container, out var p) && p.index >= 0) { container = p.parent; index = p.index + 1; }
                else container = null;
            }
            return container != null;
        }

        private (JArray, int) Resolve(string path)
        {
            string[] parts = path.Split('.');
            JArray c = root;
            int i = 0, k = 0;
            // A relative path starts at the current element, so its first "^" is this container.
            if (path.StartsWith(".")) { c = container; k = parts[1] == "^" ? 2 : 1; }
            for (; k < parts.Length; k++)
            {
                if (parts[k] == "^") c = parents[c].parent;
                else if (int.TryParse(parts[k], out int n)) { if (c[n] is JArray a) c = a; else i = n; }
                else c = Named(c, parts[k]);
            }
            return (c, i);
        }

        private static JArray Named(JArray c, string name)
        {
            if (c.Last is JObject o && o[name] is JArray a) return a;
            foreach (JToken t in c)
                if (t is JArray x && x.Last is JObject m && (string)m["#n"] == name) return x;
            return null;
        }

        private void Map(JArray c)
        {
            for (int i = 0; i < c.Count - 1; i++)
                if (c[i] is JArray a) { parents[a] = (c, i); Map(a); }
            if (c.Last is JObject o)
                foreach (JProperty p in o.Properties())
                    if (p.Value is JArray a) { parents[a] = (c, -1); Map(a); }
        }

        private object Pop() => stack.Count > 0 ? stack.Pop() : null;
    }
}
