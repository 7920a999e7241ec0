using System.Collections.Generic;
using BelteRel.ISR.Common.Enums;

namespace BelteRel.ISR.MainModule
{
    /// <summary>
    /// A weighting code of ANFDET.GEWICHTUNG with its caption: 1-4 raise the rating on a match, 5
    /// is neutral, 6 and 7 lower it, 8 is "must not", 9 a compulsory field.
    /// </summary>
    public class ISRWeight
    {
        private static readonly string[] _captions = { "", "sehr hohe Aufwertung", "hohe Aufwertung", "mittlere Aufwertung", "geringe Aufwertung",
            "neutral", "geringe Abwertung", "mittlere Abwertung", "darf nicht", "zwingend" };

        public ISRWeight(ISRWeightType weightType)
        {
            WeightType = weightType;
        }

        public ISRWeightType WeightType { get; private set; }

        /// <summary>
        /// Untranslated; callers pass it through TranslateString.
        /// </summary>
        public string Caption
        {
            get
            {
                var index = (int)WeightType;
                return index > 0 && index < _captions.Length ? _captions[index] : WeightType.ToString();
            }
        }
    }

    /// <summary>
    /// Hands out one ISRWeight per weighting code.
    /// </summary>
    public class ISRWeightList : ISRBaseNode
    {
        private readonly Dictionary<ISRWeightType, ISRWeight> _weights = new Dictionary<ISRWeightType, ISRWeight>();

        public ISRWeight GetByWeightType(ISRWeightType weightType)
        {
            ISRWeight weight;
            if (!_weights.TryGetValue(weightType, out weight))
            {
                weight = new ISRWeight(weightType);
                _weights.Add(weightType, weight);
            }
            return weight;
        }
    }
}
