// Stand-in for the Geocoding / Geocoding.Google packages: a geocoder that asks no web service but
// looks places up in a small world gazetteer held in code. GeocodeAsync matches names;
// ReverseGeocodeAsync returns the nearest place. Only the members the library calls.
using System.Globalization;

namespace Geocoding
{
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }
}

namespace Geocoding.Google
{
    public enum GoogleAddressType
    {
        Premise,
        StreetNumber,
        Route,
        Locality,
        AdministrativeAreaLevel1,
        Country,
        PostalCode
    }

    public class GoogleAddressComponent
    {
        internal GoogleAddressComponent(string longName)
        {
            LongName = longName;
        }

        public string LongName { get; }
    }

    public class GoogleAddress
    {
        private readonly Dictionary<GoogleAddressType, GoogleAddressComponent> components;

        internal GoogleAddress(Dictionary<GoogleAddressType, GoogleAddressComponent> components, Location coordinates, bool isPartialMatch)
        {
            this.components = components;
            Coordinates = coordinates;
            IsPartialMatch = isPartialMatch;
        }

        public Location Coordinates { get; }
        public bool IsPartialMatch { get; }

        /// <summary>The component of the given type, or null when the address has none.</summary>
        public GoogleAddressComponent this[GoogleAddressType type] => components.GetValueOrDefault(type);
    }

    public class GoogleGeocoder
    {
        private record Place(string Premise, string StreetNumber, string Route, string Locality, string State,
            string Country, string PostalCode, double Lat, double Lng);

        private static readonly Place[] Gazetteer =
        [
            new("White House", "1600", "Pennsylvania Avenue NW", "Washington", "District of Columbia", "United States", "20500", 38.8977, -77.0365),
            new("Empire State Building", "350", "Fifth Avenue", "New York", "New York", "United States", "10118", 40.7484, -73.9857),
            new("Willis Tower", "233", "South Wacker Drive", "Chicago", "Illinois", "United States", "60606", 41.8789, -87.6359),
            new("Space Needle", "400", "Broad Street", "Seattle", "Washington", "United States", "98109", 47.6205, -122.3493),
            new("Ferry Building", "1", "Ferry Building", "San Francisco", "California", "United States", "94111", 37.7955, -122.3937),
            new("Griffith Observatory", "2800", "East Observatory Road", "Los Angeles", "California", "United States", "90027", 34.1184, -118.3004),
            new("Iowa State Capitol", "1007", "East Grand Avenue", "Des Moines", "Iowa", "United States", "50319", 41.5911, -93.6037),
            new("Nebraska State Capitol", "1445", "K Street", "Lincoln", "Nebraska", "United States", "68508", 40.8081, -96.6997),
            new("Texas State Capitol", "1100", "Congress Avenue", "Austin", "Texas", "United States", "78701", 30.2747, -97.7404),
            new("CN Tower", "290", "Bremner Boulevard", "Toronto", "Ontario", "Canada", "M5V 3L9", 43.6426, -79.3871),
            new("Manitoba Legislative Building", "450", "Broadway", "Winnipeg", "Manitoba", "Canada", "R3C 0V8", 49.8844, -97.1468),
            new("Palacio de Bellas Artes", null, "Avenida Juárez", "Ciudad de México", "Ciudad de México", "Mexico", "06050", 19.4352, -99.1412),
            new("Museu de Arte de São Paulo", "1578", "Avenida Paulista", "São Paulo", "São Paulo", "Brazil", "01310-200", -23.5614, -46.6559),
            new("Teatro Colón", "628", "Cerrito", "Buenos Aires", "Ciudad Autónoma de Buenos Aires", "Argentina", "C1010", -34.6011, -58.3833),
            new("10 Downing Street", "10", "Downing Street", "London", "England", "United Kingdom", "SW1A 2AA", 51.5034, -0.1276),
            new("Eiffel Tower", "5", "Avenue Anatole France", "Paris", "Île-de-France", "France", "75007", 48.8584, 2.2945),
            new("Brandenburger Tor", null, "Pariser Platz", "Berlin", "Berlin", "Germany", "10117", 52.5163, 13.3777),
            new("Museo del Prado", "23", "Calle de Ruiz de Alarcón", "Madrid", "Comunidad de Madrid", "Spain", "28014", 40.4138, -3.6921),
            new("Colosseo", "1", "Piazza del Colosseo", "Roma", "Lazio", "Italy", "00184", 41.8902, 12.4922),
            new("Rijksmuseum", "1", "Museumstraat", "Amsterdam", "Noord-Holland", "Netherlands", "1071 XX", 52.3600, 4.8852),
            new("Red Square", null, "Krasnaya Ploshchad", "Moscow", "Moscow", "Russia", "109012", 55.7539, 37.6208),
            new("Hagia Sophia", "1", "Ayasofya Meydanı", "İstanbul", "İstanbul", "Türkiye", "34122", 41.0086, 28.9802),
            new("Egyptian Museum", null, "Tahrir Square", "Cairo", "Cairo Governorate", "Egypt", "11516", 30.0478, 31.2336),
            new("Kenyatta International Convention Centre", null, "Harambee Avenue", "Nairobi", "Nairobi County", "Kenya", "00100", -1.2884, 36.8233),
            new("Table Mountain Aerial Cableway", null, "Tafelberg Road", "Cape Town", "Western Cape", "South Africa", "8001", -33.9483, 18.4032),
            new("Burj Khalifa", "1", "Sheikh Mohammed bin Rashid Boulevard", "Dubai", "Dubai", "United Arab Emirates", null, 25.1972, 55.2744),
            new("Gateway of India", null, "Apollo Bandar", "Mumbai", "Maharashtra", "India", "400001", 18.9220, 72.8347),
            new("India Gate", null, "Kartavya Path", "New Delhi", "Delhi", "India", "110001", 28.6129, 77.2295),
            new("Forbidden City", "4", "Jingshan Front Street", "Beijing", "Beijing", "China", "100009", 39.9163, 116.3972),
            new("Tokyo Tower", "4-2-8", "Shibakoen", "Tokyo", "Tokyo", "Japan", "105-0011", 35.6586, 139.7454),
            new("Marina Bay Sands", "10", "Bayfront Avenue", "Singapore", "Singapore", "Singapore", "018956", 1.2834, 103.8607),
            new("National Monument", null, "Jalan Medan Merdeka", "Jakarta", "DKI Jakarta", "Indonesia", "10110", -6.1754, 106.8272),
            new("Sydney Opera House", null, "Bennelong Point", "Sydney", "New South Wales", "Australia", "2000", -33.8568, 151.2153),
            new("Sky Tower", null, "Victoria Street West", "Auckland", "Auckland", "New Zealand", "1010", -36.8485, 174.7622),
        ];

        /// <summary>
        /// ApiKey is never read in this stub, whereas the public GoogleGeocoder sends the key with
        /// each request it makes to the Google geocoding service.
        /// </summary>
        public string ApiKey { get; set; }

        /// <summary>Places whose name, street or city the text names, best match first.</summary>
        public Task<IEnumerable<GoogleAddress>> GeocodeAsync(string address)
        {
            // A null or empty address gives an empty list in this stub, unlike the public
            // GoogleGeocoder, which throws ArgumentNullException for it.
            var text = address ?? "";
            // In this stub, IsPartialMatch is true for matches by city or by the joined
            // description (score 1) and false for matches by place name or by street (scores 3 and
            // 2); the public class takes the flag from the partial_match field of Google's answer.
            var found = Gazetteer
                .Select(p => (Place: p, Score: Contains(text, p.Premise) ? 3
                    : Contains(text, $"{p.StreetNumber} {p.Route}".Trim()) ? 2
                    : Contains(text, p.Locality) || (text.Trim().Length > 0 && Contains(Describe(p), text.Trim())) ? 1
                    : 0))
                .Where(m => m.Score > 0)
                .OrderByDescending(m => m.Score)
                .Select(m => ToAddress(m.Place, m.Score < 2))
                .ToList();
            return Task.FromResult<IEnumerable<GoogleAddress>>(found);
        }

        /// <summary>The gazetteer place nearest to the point.</summary>
        public Task<IEnumerable<GoogleAddress>> ReverseGeocodeAsync(double latitude, double longitude)
        {
            // Exactly one address always comes back here: the nearest gazetteer place, however far
            // the point is from it. Google's reverse geocoding answers with addresses at the point
            // itself, usually several.
            var nearest = Gazetteer.MinBy(p => Distance(latitude, longitude, p.Lat, p.Lng));
            return Task.FromResult<IEnumerable<GoogleAddress>>([ToAddress(nearest, false)]);
        }

        private static GoogleAddress ToAddress(Place p, bool isPartialMatch)
        {
            var parts = new Dictionary<GoogleAddressType, string>
            {
                [GoogleAddressType.Premise] = p.Premise,
                [GoogleAddressType.StreetNumber] = p.StreetNumber,
                [GoogleAddressType.Route] = p.Route,
                [GoogleAddressType.Locality] = p.Locality,
                [GoogleAddressType.AdministrativeAreaLevel1] = p.State,
                [GoogleAddressType.Country] = p.Country,
                [GoogleAddressType.PostalCode] = p.PostalCode,
            };
            var components = parts.Where(kv => !string.IsNullOrEmpty(kv.Value))
                .ToDictionary(kv => kv.Key, kv => new GoogleAddressComponent(kv.Value));
            return new GoogleAddress(components, new Location(p.Lat, p.Lng), isPartialMatch);
        }

        private static string Describe(Place p) =>
            string.Join(", ", new[] { p.Premise, $"{p.StreetNumber} {p.Route}".Trim(), p.Locality, p.State, p.PostalCode, p.Country }
                .Where(s => !string.IsNullOrEmpty(s)));

        private static bool Contains(string text, string part) =>
            !string.IsNullOrEmpty(part) &&
            CultureInfo.InvariantCulture.CompareInfo.IndexOf(text, part, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) >= 0;

        // Great-circle distance in kilometres.
        private static double Distance(double lat1, double lng1, double lat2, double lng2)
        {
            static double Rad(double degrees) => degrees * Math.PI / 180;
            var a = Math.Pow(Math.Sin(Rad(lat2 - lat1) / 2), 2) +
                    Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Pow(Math.Sin(Rad(lng2 - lng1) / 2), 2);
            return 6371 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }
}
