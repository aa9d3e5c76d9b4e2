/*
 * Serializable item split into a per-instance part (Guid, creation date) and a shared reference
 * part (name, level), both exposed through Thing's properties. Personal parts are equal when their
 * Guids match, and reference parts when name and level match.
 */
using System;

namespace ColorGlassesCommon
{
    [Serializable]
    public class Thing
    {
        public ThingPersonal Personal;
        public ThingReference Reference;

        public Thing()
        {
        }

        /// <summary>
        /// Both parts are structs, so they are copied here, and later setters on the copy leave src
        /// unchanged.
        /// </summary>
        public Thing(Thing src)
        {
            Personal = src.Personal;
            Reference = src.Reference;
        }

        public DateTime CreationDate
        {
            get { return Personal.CreationDate; }
            set { Personal.CreationDate = value; }
        }

        public Guid Guid
        {
            get { return Personal.Guid; }
            set { Personal.Guid = value; }
        }

        public string Name
        {
            get { return Reference.Name; }
        }

        public int Level
        {
            get { return Reference.Level; }
        }
    }

    [Serializable]
    public struct ThingPersonal
    {
        public Guid Guid;
        public DateTime CreationDate;

        public bool Equals(ThingPersonal other)
        {
            // CreationDate is ignored, so two parts with the same Guid are equal even if their
            // dates differ.
            return Guid == other.Guid;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is ThingPersonal && Equals((ThingPersonal) obj);
        }

        public override int GetHashCode()
        {
            return Guid.GetHashCode();
        }
    }

    [Serializable]
    public struct ThingReference
    {
        public string Name;
        public int Level;

        public bool Equals(ThingReference other)
        {
            return Level == other.Level && Name == other.Name;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is ThingReference && Equals((ThingReference) obj);
        }

        public override int GetHashCode()
        {
            // A null Name adds 0 to the hash, which fits Equals treating two null names as equal.
            return (Name != null ? Name.GetHashCode() : 0) ^ Level.GetHashCode();
        }
    }
}
