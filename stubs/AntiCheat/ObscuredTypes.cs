// Stand-in for CodeStage's Anti-Cheat Toolkit obscured types: values that behave as the plain
// types they wrap (the stand-in keeps them plain; it does not encrypt memory).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
    {
        int value;
        ObscuredInt(int value) { this.value = value; }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.value; }
        public static ObscuredInt operator ++(ObscuredInt a) { return new ObscuredInt(a.value + 1); }
        public static ObscuredInt operator --(ObscuredInt a) { return new ObscuredInt(a.value - 1); }
        public bool Equals(ObscuredInt other) { return value == other.value; }
        public int CompareTo(ObscuredInt other) { return value.CompareTo(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredInt o ? Equals(o) : obj is int i && i == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }

    [Serializable]
    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        long value;
        ObscuredLong(long value) { this.value = value; }
        public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
        public static implicit operator long(ObscuredLong value) { return value.value; }
        public static ObscuredLong operator ++(ObscuredLong a) { return new ObscuredLong(a.value + 1); }
        public static ObscuredLong operator --(ObscuredLong a) { return new ObscuredLong(a.value - 1); }
        public bool Equals(ObscuredLong other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredLong o ? Equals(o) : obj is long l && l == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        float value;
        ObscuredFloat(float value) { this.value = value; }
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.value; }
        public static ObscuredFloat operator ++(ObscuredFloat a) { return new ObscuredFloat(a.value + 1f); }
        public static ObscuredFloat operator --(ObscuredFloat a) { return new ObscuredFloat(a.value - 1f); }
        public bool Equals(ObscuredFloat other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o ? Equals(o) : obj is float f && f.Equals(value); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format) { return value.ToString(format); }
    }

    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        bool value;
        ObscuredBool(bool value) { this.value = value; }
        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.value; }
        public bool Equals(ObscuredBool other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredBool o ? Equals(o) : obj is bool b && b == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        readonly string value;
        ObscuredString(string value) { this.value = value; }
        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString value) { return ReferenceEquals(value, null) ? null : value.value; }
        public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }
        public int Length { get { return value.Length; } }
        public bool Equals(ObscuredString other) { return !ReferenceEquals(other, null) && value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredString o ? Equals(o) : obj is string s && s == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value; }
    }

    /// <summary>Saves through PlayerPrefs, so the values persist with the player's other prefs.</summary>
    public static class ObscuredPrefs
    {
        public static void SetInt(string key, int value) { UnityEngine.PlayerPrefs.SetInt(key, value); }
        public static int GetInt(string key) { return UnityEngine.PlayerPrefs.GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return UnityEngine.PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetString(string key, string value) { UnityEngine.PlayerPrefs.SetString(key, value); }
        public static string GetString(string key) { return UnityEngine.PlayerPrefs.GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return UnityEngine.PlayerPrefs.GetString(key, defaultValue); }
        public static void SetBool(string key, bool value) { UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static bool GetBool(string key) { return GetBool(key, false); }
        public static bool GetBool(string key, bool defaultValue) { return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
        public static bool HasKey(string key) { return UnityEngine.PlayerPrefs.HasKey(key); }
        public static void DeleteKey(string key) { UnityEngine.PlayerPrefs.DeleteKey(key); }
        public static void DeleteAll() { UnityEngine.PlayerPrefs.DeleteAll(); }
        public static void Save() { UnityEngine.PlayerPrefs.Save(); }
    }
}
