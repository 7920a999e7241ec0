using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>006's selection engine against the SQL Server stand-in, and its input parser.</summary>
    public class IsrEngineTests
    {
        /// <summary>What the engine asks of the ISR root node: country and currency, the factor words, a connection.</summary>
        public class RootNode
        {
            public RootSettings Settings { get; } = new RootSettings();
            /// <summary>
            /// The text must contain the marker %@%; only the part before it is returned as the
            /// translation.
            /// </summary>
            public string TranslateString(string text) => text.Substring(0, text.IndexOf("%@%"));
            public SqlConnection AllocateConnection()
            {
                // Every allocated connection is opened here; Execute hands the engine
                // connection.Close as the matching release.
                var connection = new SqlConnection(TestDatabase.ConnectionString);
                connection.Open();
                return connection;
            }
        }

        public class RootSettings
        {
            public string Country => "DEU";
            public string Currency => "EUR";
        }

        /// <summary>
        /// One root serves all tests, since it holds no state that a run changes.
        /// </summary>
        private static readonly RootNode Root = new RootNode();
        /// <summary>Only this test's estates and inquiries have this priority.</summary>
        private readonly int _prio = new Random().Next(1000, int.MaxValue);

        private ISREngineResult[] Execute(ISRSelektionOptions options)
        {
            // With min and max both set to this test's priority, the engine sees only the rows
            // this test inserted.
            options.PrioMin = options.PrioMax = _prio;
            options.FullRefresh = true;
            // The engine gets the allocate and release delegates and the root node, and returns
            // its results as an array.
            return new ISRSelectionEngine(Root.AllocateConnection, connection => connection.Close(), Root).Execute(options);
        }

        /// <summary>
        /// Each call inserts a new selection-relevant field type, so field types never collide
        /// across tests.
        /// </summary>
        private static Guid FieldType(ISRFeldartType type) => TestDatabase.Insert("FLDART", "TYP, SELEKTIONSRELEVANT", (int)type, true);

        private Guid Estate(Guid fieldType, string input, int weight)
        {
            var estate = TestDatabase.Insert("OBJ", "PRIORITÄT, EART, AKTIV, FARCHIV", _prio, 1, 1, 0);
            TestDatabase.Insert("OBJDET", "OBJ_DSN, FLDART_DSN, EINGABE, GEWICHTUNG", estate, fieldType, input, weight);
            return estate;
        }

        /// <summary>
        /// The default weight is 5; muss marks the detail as a must field.
        /// </summary>
        private Guid Inquiry(int eart, Guid fieldType = default, string input = null, int weight = 5, bool muss = false)
        {
            // Each inquiry gets a new address row of its own. Without input it has no detail row,
            // and its criteria can then come from the options instead.
            var inquiry = TestDatabase.Insert("ANF", "AD_DSN, PRIORITÄT, EART, AKTIV, FARCHIV", TestDatabase.Insert("AD", "Name", "Kunde"), _prio, eart, true, 0);
            if (input != null) TestDatabase.Insert("ANFDET", "ANF_DSN, FLDART_DSN, EINGABE, GEWICHTUNG, Muß", inquiry, fieldType, input, weight, muss);
            return inquiry;
        }

        [Fact]
        public void TheInquiriesMatchingAnEstateAreFoundWithTheirRatings()
        {
            var price = FieldType(ISRFeldartType.DecimalNumber);
            var estate = Estate(price, "150", 5);
            var matching = Inquiry(1, price, "100 BIS 200", 2);
            // This must-field inquiry is out of range. With ListeAb = 1 it is not returned, though
            // without ListeAb it gets a negative rating, as a later test shows.
            Inquiry(1, price, "300 BIS 400", 2, true);

            var result = Assert.Single(Execute(new ISRSelektionOptions { SelectionEstateDsn = estate, ListeAb = 1 }));
            Assert.Equal((matching, estate, 190), (result.InquiryDSN, result.EstateDSN, result.SelectionRating));
        }

        [Fact]
        public void TheEstatesMatchingTheCriteriaOfAnInquiryAreFoundWithTheirRatings()
        {
            var price = FieldType(ISRFeldartType.DecimalNumber);
            var matching = Estate(price, "150", 5);
            Estate(price, "500", 5);
            // EART 1 matches the trade type of the estates inserted above; the criterion itself is
            // added through InquiryDetOptions.
            var options = new ISRSelektionOptions { SelectionInquiryDsn = Inquiry(1), EART = 1, ListeAb = 1 };
            options.InquiryDetOptions.Add(new ISRInquiryDetOptionValue { FieldTypeDSN = price, Value = "100 BIS 200", Weigthing = (ISRWeightType)2 });

            var result = Assert.Single(Execute(options));
            Assert.Equal((matching, 190), (result.EstateDSN, result.SelectionRating));
        }

        [Fact]
        public void AMatchAddsTheWeightAndAMismatchLosesTheDeviationInPercent()
        {
            var price = FieldType(ISRFeldartType.Money);
            var estate = Estate(price, "250", 5);
            var plus = Inquiry(1, price, "AB 200", 1);
            var minus = Inquiry(1, price, "200 BIS 300", 8);
            var deviating = Inquiry(1, price, "100 BIS 200", 2);

            // Results are keyed by inquiry DSN; ToDictionary would throw if the engine returned
            // one inquiry twice.
            var ratings = Execute(new ISRSelektionOptions { SelectionEstateDsn = estate }).ToDictionary(r => r.InquiryDSN, r => r.SelectionRating);
            Assert.Equal((405, -200, 75), (ratings[plus], ratings[minus], ratings[deviating]));
        }

        [Fact]
        public void AnUnmetMustFieldAMissingFieldAndAnotherTradeTypeRuleThePairOut()
        {
            var price = FieldType(ISRFeldartType.Money);
            var estate = Estate(price, "250", 5);
            var unmet = Inquiry(1, price, "100 BIS 200", 2, true);
            // A new field type, for which the estate has no detail row.
            var missing = Inquiry(1, FieldType(ISRFeldartType.Money), "100", 2);
            // EART 0 differs from the estate's 1, which the engine rates as a trade-type mismatch.
            var otherTrade = Inquiry(0, price, "250", 2);

            var results = Execute(new ISRSelektionOptions { SelectionEstateDsn = estate }).ToDictionary(r => r.InquiryDSN);
            Assert.Equal((-9925, -9900, -10000), (results[unmet].SelectionRating, results[missing].SelectionRating, results[otherTrade].SelectionRating));
            Assert.Equal("Kauf/Miet-Art passen nicht zueinander. -> Ungeignet.", results[otherTrade].RatingDescription);
        }

        /// <summary>
        /// The cases cover closed and open ranges, a comment after an apostrophe, the unit T
        /// scaling 100 to 100000, dates, yes/no and list values, and empty input, which yields
        /// zeros and empty texts.
        /// </summary>
        [Theory]
        [InlineData(ISRFeldartType.DecimalNumber, "100 BIS 200", 100, 200, "100", "200")]
        [InlineData(ISRFeldartType.DecimalNumber, "AB 100", 100, 1E100, "100", "100")]
        [InlineData(ISRFeldartType.DecimalNumber, "BIS 5", 0, 5, "", "5")]
        [InlineData(ISRFeldartType.DecimalNumber, "<100", 0, 100, "", "100")]
        [InlineData(ISRFeldartType.DecimalNumber, "100 - 200 T 'Kommentar", 100000, 200000, "100", "200 T")]
        [InlineData(ISRFeldartType.Date, "AB 1.1.2000", 630822816000000000, 653228064000000000, "1.1.2000", "31.12.2070")]
        [InlineData(ISRFeldartType.DecimalNumber, "", 0, 0, "", "")]
        [InlineData(ISRFeldartType.YesNo, "1", 1, 1, "Ja", "")]
        [InlineData(ISRFeldartType.YesNo, "", 0, 0, "Nein", "")]
        [InlineData(ISRFeldartType.ListMulti, "a bis c", 0, 0, "A", "C")]
        public void AnInputIsParsedIntoFromAndToValues(ISRFeldartType type, string input, double from, double to, string fromInput, string toInput)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Parsing follows the thread culture, so it is fixed to German for inputs such as
            // "1.1.2000".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var parser = new ParseEingabe(Root, input, type))
                {
                    var data = parser.ParseInput();
                    Assert.Equal((from, to, fromInput, toInput), (data.FromNumber, data.ToNumber, data.FromInput, data.ToInput));
                }
            }
            finally
            {
                // The culture is restored even when an assert fails, because the other tests share
                // this thread.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ARelativeDateCountsDaysFromToday()
        {
            // "+5" is read as five days after today, given in ticks.
            using (var parser = new ParseEingabe(Root, "+5", ISRFeldartType.Date))
                Assert.Equal(DateTime.Today.AddDays(5).Ticks, parser.ParseInput().FromNumber);
        }
    }
}
