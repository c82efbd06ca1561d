// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.*): obscured values keep an encrypted copy
// in memory beside a hidden plain one; obscured prefs store through PlayerPrefs as encrypted value
// and check, and report an entry altered from outside.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    static class Crypto
    {
        internal const int Key = 0x5A17C3;

        internal static void Check(bool matches)
        {
            if (!matches) CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.Report();
        }
    }

    public struct ObscuredInt
    {
        int hidden;
        int fake;
        bool inited;

        public ObscuredInt(int value) { hidden = value ^ Crypto.Key; fake = value; inited = true; }

        int Value { get { if (!inited) return 0; int v = hidden ^ Crypto.Key; Crypto.Check(v == fake); return v; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }
        public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt(value.Value + 1); }
        public static ObscuredInt operator --(ObscuredInt value) { return new ObscuredInt(value.Value - 1); }

        public override string ToString() { return Value.ToString(); }
        public string ToString(string format) { return Value.ToString(format); }
    }

    public struct ObscuredFloat
    {
        int hidden;
        float fake;
        bool inited;

        public ObscuredFloat(float value) { hidden = BitConverter.SingleToInt32Bits(value) ^ Crypto.Key; fake = value; inited = true; }

        float Value
        {
            get
            {
                if (!inited) return 0f;
                float v = BitConverter.Int32BitsToSingle(hidden ^ Crypto.Key);
                Crypto.Check(v.Equals(fake));
                return v;
            }
        }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.Value; }

        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredBool
    {
        int hidden;
        bool fake;
        bool inited;

        public ObscuredBool(bool value) { hidden = (value ? 1 : 0) ^ Crypto.Key; fake = value; inited = true; }

        bool Value { get { if (!inited) return false; bool v = (hidden ^ Crypto.Key) == 1; Crypto.Check(v == fake); return v; } }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.Value; }

        public override string ToString() { return Value.ToString(); }
    }

    public static class ObscuredPrefs
    {
        public static Action onAlterationDetected;

        static int Hash(string key, int encrypted)
        {
            unchecked
            {
                int h = 17;
                foreach (char c in key) h = h * 31 + c;
                return h * 31 + encrypted * 7919 + Crypto.Key;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string stored = PlayerPrefs.GetString(key);
            if (stored == "") return defaultValue;
            string[] parts = stored.Split(':');
            if (parts.Length == 2 && int.TryParse(parts[0], out int encrypted) && int.TryParse(parts[1], out int check)
                && check == Hash(key, encrypted))
                return encrypted ^ Crypto.Key;
            if (onAlterationDetected != null) onAlterationDetected();
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            int encrypted = value ^ Crypto.Key;
            // Stores the XORed value and its check as decimal text joined by a colon, a format of
            // this stub only; an entry written by the real toolkit fails to parse here and counts
            // as altered.
            PlayerPrefs.SetString(key, encrypted + ":" + Hash(key, encrypted));
        }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public static class ObscuredCheatingDetector
    {
        static Action onDetected;

        public static void StartDetection(Action callback) { onDetected = callback; }

        internal static void Report()
        {
            Action detected = onDetected;
            onDetected = null;
            if (detected != null) detected();
        }
    }
}
