/*
 * Maps a frequency in hertz to one of ten amateur bands from a fixed table. It can return the
 * band's wavelength in meters, the switch's band number string, or a label such as 20m. Every
 * lookup scans the table in order and matches on a range that includes its start and excludes its
 * end. Frequencies in the gaps between bands or outside all ranges give 0, false or Unknown.
 */
using System.Collections.Generic;

namespace GhostBridge.Core
{
    /// <summary>
    /// Band mapping utility for converting frequencies to bands
    /// Maps amateur radio frequencies to band numbers and meter values
    /// </summary>
    public sealed class BandMapper
    {
        /// <summary>
        /// AgBandNumber is a string numbered 1 to 10 by table position, independent of Meters: for
        /// example, 20 meters maps to "5".
        /// </summary>
        private record BandDefinition(
            long StartHz,
            long EndHz,
            int Meters,
            string AgBandNumber
        );

        /// <summary>
        /// The ranges are sorted and do not overlap, so the first match is the only match. Adding a
        /// band needs just one entry here for all four lookups to see it.
        /// </summary>
        private static readonly List<BandDefinition> _bands = new()
        {
            new(1_800_000L, 2_000_000L, 160, "1"),   // 160m
            new(3_500_000L, 4_000_000L, 80, "2"),    // 80m  
            new(7_000_000L, 7_300_000L, 40, "3"),    // 40m
            new(10_100_000L, 10_150_000L, 30, "4"),  // 30m
            new(14_000_000L, 14_350_000L, 20, "5"),  // 20m
            new(18_068_000L, 18_168_000L, 17, "6"),  // 17m
            new(21_000_000L, 21_450_000L, 15, "7"),  // 15m
            new(24_890_000L, 24_990_000L, 12, "8"),  // 12m
            new(28_000_000L, 29_700_000L, 10, "9"),  // 10m
            new(50_000_000L, 54_000_000L, 6, "10"),  // 6m
        };

        /// <summary>
        /// Map frequency in Hz to band meters (160, 80, 40, 30, 20, 17, 15, 12, 10, 6)
        /// </summary>
        /// <param name="freqHz">Frequency in Hz</param>
        /// <returns>Band meters or 0 if no band found</returns>
        public int ComputeBandMeters(long freqHz)
        {
            foreach (var band in _bands)
            {
                // EndHz is exclusive: 14_349_999 gives 20, but 14_350_000 gives 0. Zero, negative
                // or out-of-table frequencies also give 0.
                if (freqHz >= band.StartHz && freqHz < band.EndHz)
                {
                    return band.Meters;
                }
            }
            return 0;
        }

        /// <summary>
        /// Map frequency in Hz to AG band number string
        /// </summary>
        /// <param name="freqHz">Frequency in Hz</param>
        /// <param name="bandName">Output band number string</param>
        /// <returns>True if band found, false otherwise</returns>
        public bool TryGetBandName(long freqHz, out string? bandName)
        {
            // bandName is set to null first so the out parameter is assigned on the false path.
            // For example, 7_150_000 sets "3" and returns true.
            bandName = null;
            
            foreach (var band in _bands)
            {
                if (freqHz >= band.StartHz && freqHz < band.EndHz)
                {
                    bandName = band.AgBandNumber;
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Get a human-readable band description
        /// </summary>
        /// <param name="freqHz">Frequency in Hz</param>
        /// <returns>Band description or "Unknown"</returns>
        public string GetBandDescription(long freqHz)
        {
            foreach (var band in _bands)
            {
                if (freqHz >= band.StartHz && freqHz < band.EndHz)
                {
                    // The label is built from Meters, so 28_500_000 gives "10m".
                    return $"{band.Meters}m";
                }
            }
            return "Unknown";
        }

        /// <summary>
        /// Check if frequency is within a valid amateur band
        /// </summary>
        /// <param name="freqHz">Frequency in Hz</param>
        /// <returns>True if frequency is in an amateur band</returns>
        public bool IsValidAmateurBand(long freqHz)
        {
            // This relies on 0 meaning no match. Every table entry has positive Meters, so any
            // frequency inside a listed range counts as valid.
            return ComputeBandMeters(freqHz) > 0;
        }
    }
}
