using System.Collections.Generic; // List<int>

namespace ftPlot85CS
{
    /// <summary>
    /// Vector font for FishPlot.ZeichenFolge: the strokes of each character from ' ' to '~'.
    /// An int holds up to two moves XY; X 0 to 4 moves with the pen up to (X, Y), X 5 to 9
    /// draws to (X-5, Y). Every character starts at (0, 3), the baseline; capitals and digits
    /// reach Y 9, lower case Y 7, descenders go down to Y 1.
    /// </summary>
    public class PlotZeichen
    {
        private static readonly int[][] zeichenTabelle =
        {
            new int[] { }, // Leerzeichen
            new int[] { 2975, 2473 }, // !
            new int[] { 1968, 3988 }, // "
            new int[] { 1468, 3488, 595, 797 }, // #
            new int[] { 4868, 5766, 8695, 8454, 2973 }, // $
            new int[] { 9909, 6968, 5859, 3494, 9383, 8400 }, // %
            new int[] { 4367, 6879, 8887, 5554, 6373, 9500 }, // &
            new int[] { 2978 }, // '
            new int[] { 3978, 7483 }, // (
            new int[] { 1978, 7463 }, // )
            new int[] { 2874, 795, 597 }, // *
            new int[] { 2874, 696 }, // +
            new int[] { 2473, 6200 }, // ,
            new int[] { 696 }, // -
            new int[] { 2473 }, // .
            new int[] { 9900 }, // /
            new int[] { 1354, 5869, 8998, 9483, 6304, 9800 }, // 0
            new int[] { 1879, 7313, 8300 }, // 1
            new int[] { 869, 8998, 9753, 9300 }, // 2
            new int[] { 869, 8998, 9786, 9594, 8363, 5416, 8600 }, // 3
            new int[] { 3389, 5595 }, // 4
            new int[] { 4959, 5686, 9594, 8353 }, // 5
            new int[] { 3969, 5854, 6383, 9495, 8656 }, // 6
            new int[] { 999, 6300 }, // 7
            new int[] { 1657, 5869, 8998, 9786, 6655, 5463, 8394, 9586 }, // 8
            new int[] { 4666, 5758, 6989, 9894, 8363 }, // 9
            new int[] { 2776, 2473 }, // :
            new int[] { 2776, 2473, 6200 }, // ;
            new int[] { 4856, 9400 }, // <
            new int[] { 797, 595 }, // =
            new int[] { 896, 5400 }, // >
            new int[] { 869, 8998, 9776, 7524, 7300 }, // ?
            new int[] { 4483, 6354, 5869, 8998, 9575, 7797 }, // @
            new int[] { 5779, 9793, 696 }, // A
            new int[] { 5989, 9897, 8695, 9483, 5306, 8600 }, // B
            new int[] { 4889, 6958, 5463, 8394 }, // C
            new int[] { 5989, 9894, 8353 }, // D
            new int[] { 4959, 5393, 686 }, // E
            new int[] { 5999, 686 }, // F
            new int[] { 4889, 6958, 5463, 8394, 9676 }, // G
            new int[] { 5949, 9306, 9600 }, // H
            new int[] { 1989, 2973, 1383 }, // I
            new int[] { 4994, 8363, 5400 }, // J
            new int[] { 5949, 5516, 9300 }, // K
            new int[] { 953, 9300 }, // L
            new int[] { 5976, 9993 }, // M
            new int[] { 5993, 9900 }, // N
            new int[] { 1354, 5869, 8998, 9483, 6300 }, // O
            new int[] { 5989, 9897, 8656 }, // P
            new int[] { 1354, 5869, 8998, 9483, 6325, 9300 }, // Q
            new int[] { 5989, 9897, 8656, 2693 }, // R
            new int[] { 4889, 6958, 5766, 8695, 9483, 6354 }, // S
            new int[] { 999, 2973 }, // T
            new int[] { 954, 6383, 9499 }, // U
            new int[] { 973, 9900 }, // V
            new int[] { 963, 7683, 9900 }, // W
            new int[] { 9909, 9300 }, // X
            new int[] { 976, 9926, 7300 }, // Y
            new int[] { 999, 5393 }, // Z
            new int[] { 3969, 6383 }, // [
            new int[] { 993 }, // \
            new int[] { 1989, 8363 }, // ]
            new int[] { 779, 9700 }, // ^
            new int[] { 292 }, // _
            new int[] { 1978 }, // `
            new int[] { 1787, 9693, 4565, 5463, 8394 }, // a
            new int[] { 953, 8394, 9687, 5700 }, // b
            new int[] { 4767, 5654, 6393 }, // c
            new int[] { 4993, 6354, 5667, 9700 }, // d
            new int[] { 595, 9687, 6756, 5463, 9300 }, // e
            new int[] { 4989, 7873, 1787 }, // f
            new int[] { 4792, 8161, 5246, 8767, 5654, 6383, 9400 }, // g
            new int[] { 953, 667, 8796, 9300 }, // h
            new int[] { 2773, 2978 }, // i
            new int[] { 3782, 7161, 5239, 8800 }, // j
            new int[] { 953, 4755, 9300 }, // k
            new int[] { 1979, 7483 }, // l
            new int[] { 753, 667, 7673, 2687, 9693 }, // m
            new int[] { 753, 667, 8796, 9300 }, // n
            new int[] { 1354, 5667, 8796, 9483, 6300 }, // o
            new int[] { 157, 8796, 9483, 5300 }, // p
            new int[] { 4197, 6756, 5463, 9300 }, // q
            new int[] { 753, 577, 9700 }, // r
            new int[] { 4767, 5665, 8594, 8353 }, // s
            new int[] { 2974, 8393, 1787 }, // t
            new int[] { 754, 6383, 9447, 9300 }, // u
            new int[] { 773, 9700 }, // v
            new int[] { 763, 7583, 9700 }, // w
            new int[] { 793, 397 }, // x
            new int[] { 773, 4761 }, // y
            new int[] { 797, 5393 }, // z
            new int[] { 3978, 7766, 7574, 8300 }, // {
            new int[] { 2972 }, // |
            new int[] { 1978, 7786, 7574, 6300 }, // }
            new int[] { 667, 8697 }, // ~
        };

        public List<int> this[char zeichen]
        // ohne Fehlerbehandlung: nur ' ' bis '~'
        {
            get { return new List<int>(zeichenTabelle[zeichen - ' ']); }
        }
    } // class PlotZeichen
} //ns
