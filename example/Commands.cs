/*
 * Parses one typed line into words and dispatches it: wait runs the host for some seconds, look
 * prints the scene or one object, and any other first word is an OBJECT.Member target followed by
 * its arguments. Call finds the object through Find. It then tries public instance methods on the
 * GameObject and on each of its components, using Takes to match the argument count and Values and
 * TryConvert to convert the arguments. If no method fits, it sets a public field instead. After
 * any command other than wait and look, one host frame runs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Carries out the typed commands: a button's call on a named object, wait, look.
    /// </summary>
    public static class Commands
    {
        public static void Run(string line)
        {
            // Quoted runs become one word with the quotes dropped, so "Main Menu.Show" keeps its
            // space; Menu.SetText "a b" gives the words Menu.SetText and a b.
            string[] words = Regex.Matches(line.Trim(), "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            // Blank or whitespace-only lines do nothing, not even a frame.
            if (words.Length == 0)
                return;

            if (words[0] == "wait")
            {
                // Seconds are read in invariant culture, so 1.5 uses a dot whatever the machine's
                // locale.
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (words[0] == "look")
            {
                if (words.Length > 1)
                    LookAt(words[1]);
                else
                    Look();
            }
            else
            {
                Call(words[0], words.Skip(1).ToArray());
                Host.RunFrame();
            }
        }

        /// <summary>
        /// Calls OBJECT.Method on a component of the named object, or on the GameObject itself.
        /// </summary>
        static void Call(string target, string[] args)
        {
            // LastIndexOf lets object names contain dots: a.b.Click targets object a.b and member
            // Click. With no dot, or a dot at index 0, there is no object name, so the word counts
            // as an unknown command.
            int dot = target.LastIndexOf('.');
            if (dot < 1)
            {
                Console.WriteLine("Unknown command: " + target);
                return;
            }
            GameObject go = Find(target.Substring(0, dot));
            if (go == null)
            {
                Console.WriteLine("No object named " + target.Substring(0, dot));
                return;
            }
            string methodName = target.Substring(dot + 1);
            // The GameObject itself is tried before its components, and the components in
            // GetComponents order; the first method whose arguments convert is the only one
            // called.
            foreach (object owner in new object[] { go }.Concat(go.GetComponents<Component>()))
            {
                // Of the overloads that take this many arguments, the first whose arguments convert,
                // those without a string parameter first: LoadScene 1 loads by index.
                foreach (MethodInfo method in owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => m.Name == methodName && Takes(m.GetParameters(), args.Length))
                    .OrderBy(m => m.GetParameters().Any(p => p.ParameterType == typeof(string))))
                {
                    // Null means an argument failed to convert, so the next overload or owner is
                    // tried.
                    object[] values = Values(method.GetParameters(), args);
                    if (values == null)
                        continue;
                    // An exception thrown inside the called method is logged, not rethrown, and
                    // the call still counts as done, so nothing else is tried.
                    try
                    {
                        method.Invoke(owner, values);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(e.InnerException);
                    }
                    return;
                }
            }
            // A slider or a text is set as the user would drag or type it: OBJECT.field value.
            foreach (Component owner in go.GetComponents<Component>())
            {
                // Only a public instance field with the member's name is set, and only with one
                // argument. A value that fails to convert ends the search at once, so later
                // components are not tried and the not-found message prints.
                FieldInfo field = owner.GetType().GetField(methodName);
                if (field != null && args.Length == 1)
                {
                    object value;
                    if (!TryConvert(args[0], field.FieldType, out value))
                        break;
                    field.SetValue(owner, value);
                    return;
                }
            }
            Console.WriteLine("No method " + methodName + " with " + args.Length + " argument(s) on " + go.name);
        }

        /// <summary>
        /// Whether count arguments fill the parameters: a PointerEventData takes two (its delta), the rest one
        /// each, and parameters left over need defaults.
        /// </summary>
        static bool Takes(ParameterInfo[] parameters, int count)
        {
            // Example: for (PointerEventData, bool flag = false), 2 arguments fill the event,
            // count reaches 0 and the bool has a default, so true; 3 arguments also give the bool
            // one, so true; 1 argument leaves count at -1, so false.
            foreach (ParameterInfo p in parameters)
            {
                if (count > 0)
                    count -= p.ParameterType == typeof(PointerEventData) ? 2 : 1;
                else if (!p.HasDefaultValue)
                    return false;
            }
            // Arguments left over (count above 0) or a PointerEventData given only one number
            // (count -1) both reject the method.
            return count == 0;
        }

        /// <summary>
        /// The arguments converted to the parameters' types, defaults filling the rest; null if one doesn't convert.
        /// </summary>
        static object[] Values(ParameterInfo[] parameters, string[] args)
        {
            object[] values = new object[parameters.Length];
            int next = 0;
            for (int i = 0; i < parameters.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                object x, y;
                if (type == typeof(PointerEventData))
                {
                    // Two numbers become the event's delta, so the arguments 3 -1 give delta (3,
                    // -1).
                    if (!TryConvert(args[next++], typeof(float), out x) || !TryConvert(args[next++], typeof(float), out y))
                        return null;
                    values[i] = new PointerEventData { delta = new Vector2((float)x, (float)y) };
                }
                else if (next < args.Length)
                {
                    // Arguments fill parameters left to right; once they run out, each remaining
                    // parameter takes its declared default.
                    if (!TryConvert(args[next++], type, out values[i]))
                        return null;
                }
                else
                    values[i] = parameters[i].DefaultValue;
            }
            return values;
        }

        /// <summary>
        /// Enums parse by name, bools by true or false in any letter case, and everything else
        /// through Convert.ChangeType in invariant culture. Only format, argument, cast and
        /// overflow failures give false; any other exception propagates.
        /// </summary>
        static bool TryConvert(string text, Type type, out object value)
        {
            value = null;
            try
            {
                if (type.IsEnum)
                    value = Enum.Parse(type, text);
                else if (type == typeof(string))
                    value = text;
                else if (type == typeof(bool))
                    value = bool.Parse(text);
                else
                    value = System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// The named object of the loaded scenes, active ones first.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Among objects sharing a name, an active one wins over an inactive one; OrderBy is
            // stable, so SceneObjects order breaks ties. Null when nothing matches.
            return Host.SceneObjects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        /// <summary>
        /// Prints what the screen would show: each active object with its text, slider value, fill, picture or fade.
        /// </summary>
        static void Look()
        {
            // Only objects active in the hierarchy are listed, and numbers print with two
            // decimals, so a slider at 0.5 prints 0.50.
            foreach (GameObject go in Host.SceneObjects.Where(o => o.activeInHierarchy))
            {
                string shown = go.name;
                Text text = go.GetComponent<Text>();
                Slider slider = go.GetComponent<Slider>();
                Image image = go.GetComponent<Image>();
                if (text != null)
                    shown += ": " + text.text;
                if (slider != null)
                    shown += ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
                // Fill and alpha print only when below 1, so a full, opaque image without a sprite
                // adds nothing to the line.
                if (image != null && image.fillAmount < 1)
                    shown += " [fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]";
                if (image != null && image.sprite != null)
                    shown += " [sprite " + image.sprite.name + "]";
                if (image != null && image.color.a < 1)
                    shown += " [alpha " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture) + "]";
                Console.WriteLine(shown);
            }
        }

        static void LookAt(string name)
        {
            GameObject go = Find(name);
            if (go == null)
            {
                Console.WriteLine("No object named " + name);
                return;
            }
            // Position and angles are world space; scale is local.
            Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " position " + go.transform.position
                + " angles " + go.transform.eulerAngles + " scale " + go.transform.localScale);
        }
    }
}
