using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

public static class PublicTools {

    // Pads a text with spaces on the right to the given length.
    public static string completionString(string str, int length) {
        return str.PadRight(length);
    }

    // Centres a text in the given length with spaces on both sides.
    public static string completionStringCenter(string str, int length) {
        int left = Mathf.Max(0, (length - str.Length) / 2);
        return str.PadLeft(str.Length + left).PadRight(length);
    }

    public static bool isFloatEqual(float a, float b) {
        return Mathf.Abs(a - b) < 0.0001f;
    }

    // Reads the data table Resources/NAME.txt: a header line naming the fields, then one row a line,
    // cells separated by tabs.
    public static List<T> loadTable<T>(string name) where T : new() {
        List<T> rows = new List<T>();
        string[] lines = Resources.Load<TextAsset>(name).text.Replace("\r", "").Split('\n');
        string[] header = lines[0].Split('\t');
        for (int i = 1; i < lines.Length; i++) {
            if (lines[i].Trim().Length == 0) continue;
            string[] cells = lines[i].Split('\t');
            T row = new T();
            for (int c = 0; c < header.Length; c++) {
                FieldInfo field = typeof(T).GetField(header[c]);
                Type type = field.FieldType;
                object value = type == typeof(string) ? cells[c]
                    : type.IsEnum ? Enum.Parse(type, cells[c])
                    : Convert.ChangeType(cells[c], type, CultureInfo.InvariantCulture);
                field.SetValue(row, value);
            }
            rows.Add(row);
        }
        return rows;
    }
}
