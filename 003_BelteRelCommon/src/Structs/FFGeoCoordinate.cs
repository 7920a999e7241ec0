/*
 * Holds a latitude/longitude pair of floats, set only by the constructor, and gives it value
 * equality: the object overload, both operators and the hash all use the same two fields, so they
 * agree.
 */
namespace BelteRel.Common.Structs
{
    public struct FFGeoCoordinate
    {
        private const float SecondsInDegree = 3600.0f;

        private float _latitude;
        private float _longitude;

        public FFGeoCoordinate(float latitude, float longitude)
        {
            _latitude = latitude;
            _longitude = longitude;
        }

        #region Properties

        public float Latitude
        {
            get { return _latitude; }
        }

        public float Longitude
        {
            get { return _longitude; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The exact type check turns away null and every other type before the unboxing cast, so
        /// the cast cannot throw.
        /// </summary>
        public override bool Equals(object other)
        {
            if ((other == null) || (other.GetType() != typeof(FFGeoCoordinate)))
                return false;

            return (Equals((FFGeoCoordinate)other));
        }

        public bool Equals(FFGeoCoordinate other)
        {
            // Floats are compared exactly, with no tolerance, so coordinates that differ only by
            // rounding are unequal.
            return ((Latitude == other.Latitude) && (Longitude == other.Longitude));
        }

        public override int GetHashCode()
        {
            // XOR makes the hash symmetric: (1, 2) and (2, 1) get the same hash but are unequal,
            // which only costs collisions.
            return ((Latitude.GetHashCode()) ^ (Longitude.GetHashCode()));
        }

        public static bool operator ==(FFGeoCoordinate lhs, FFGeoCoordinate rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(FFGeoCoordinate lhs, FFGeoCoordinate rhs)
        {
            return (!lhs.Equals(rhs));
        }

        #endregion
    }
}
