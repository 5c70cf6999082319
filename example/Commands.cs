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
            string[] words = Regex.Matches(line.Trim(), "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            if (words.Length == 0)
                return;

            if (words[0] == "wait")
            {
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
            foreach (object owner in new object[] { go }.Concat(go.GetComponents<Component>()))
            {
                MethodInfo method = owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == methodName && Takes(m.GetParameters(), args.Length));
                if (method == null)
                    continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] values = new object[parameters.Length];
                int next = 0;
                for (int i = 0; i < parameters.Length; i++)
                {
                    Type type = parameters[i].ParameterType;
                    if (type == typeof(PointerEventData))
                    {
                        values[i] = new PointerEventData { delta = new Vector2(Number(args[next]), Number(args[next + 1])) };
                        next += 2;
                    }
                    else if (next < args.Length)
                        values[i] = Convert(args[next++], type);
                    else
                        values[i] = parameters[i].DefaultValue;
                }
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
            // A slider or a text is set as the user would drag or type it: OBJECT.field value.
            foreach (Component owner in go.GetComponents<Component>())
            {
                FieldInfo field = owner.GetType().GetField(methodName);
                if (field != null && args.Length == 1)
                {
                    field.SetValue(owner, Convert(args[0], field.FieldType));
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
            foreach (ParameterInfo p in parameters)
            {
                if (count > 0)
                    count -= p.ParameterType == typeof(PointerEventData) ? 2 : 1;
                else if (!p.HasDefaultValue)
                    return false;
            }
            return count == 0;
        }

        static object Convert(string text, Type type)
        {
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(string))
                return text;
            if (type == typeof(bool))
                return bool.Parse(text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The named object of the loaded scenes, active ones first.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.SceneObjects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        /// <summary>
        /// Prints what the screen would show: each active object with its text, slider value or fill.
        /// </summary>
        static void Look()
        {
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
                if (image != null && image.fillAmount < 1)
                    shown += " [fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]";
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
            Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " position " + go.transform.position
                + " angles " + go.transform.eulerAngles + " scale " + go.transform.localScale);
        }
    }
}
