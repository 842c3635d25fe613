/*
 * Builds a lookup table that maps every code from 0 to 0xFFFF to a Unicode bidirectional class,
 * and answers character questions from it. The constructor first fills all 65,536 slots with L and
 * then runs the class sections in order. Each typed helper funnels into set or setRange, so when
 * two calls name the same code the later one wins. getType is the only reader of the table;
 * getRequiresBidiOrShaping, getIsArabic and getIsArabicNotANumeral classify through it, and the
 * first also asks ControlCodeUtils.getLanguage. isChinese ignores the table and tests fixed code
 * ranges.
 */
using ibex4.constants;
using ibex4.xml;

namespace ibex4.bidi {
    internal class BidiTypeResolver {
        /// <summary>
        /// Writes one slot only when 0 &lt;= code &lt; MAX_INDEX and skips anything else without
        /// error. Because the upper test is strict, set(0xFFFF, …) leaves slot 0xFFFF at its
        /// default L, while setRange can still reach it.
        /// </summary>
        private void set(int code, BidiType type) {
            if (code >= 0 && code < MAX_INDEX) {
                _values[code] = type;
            }
        }

        /// <summary>
        /// Fills code1 through code2 inclusive; for example setRange(0x0030, 0x0039, EN) writes ten
        /// slots. The loop also stops once i passes MAX_INDEX, so a range crossing 0xFFFF is cut
        /// there and one starting above it writes nothing. When code1 is greater than code2,
        /// nothing is written.
        /// </summary>
        private void setRange(int code1, int code2, BidiType type) {
            for(int i=code1;i<=code2 && i <= MAX_INDEX;i++) {
                _values[i] = type;
            }
        }

        /// <summary>
        /// Each typed helper below fixes one BidiType and forwards to set for a single code or to
        /// setRange for an inclusive range, so it keeps the bounds rules of those two methods. This
        /// lets the constructor read as one call per table entry.
        /// </summary>
        private void setR(int code) {
            this.set(code, BidiType.R);
        }
        private void setR(int code1, int code2) {
            this.setRange(code1, code2, BidiType.R);
        }
        private void setEN(int code) {
            this.set(code, BidiType.EN);
        }
        private void setEN(int code1, int code2) {
            this.setRange(code1, code2, BidiType.EN);
        }
        private void setES(int code) {
            this.set(code, BidiType.ES);
        }
        private void setES(int code1, int code2) {
            this.setRange(code1, code2, BidiType.ES);
        }
        private void setET(int code) {
            this.set(code, BidiType.ET);
        }
        private void setET(int code1, int code2) {
            this.setRange(code1, code2, BidiType.ET);
        }
        private void setON(int code) {
            this.set(code, BidiType.ON);
        }
        private void setON(int code1, int code2) {
            this.setRange(code1, code2, BidiType.ON);
        }
        private void setAN(int code) {
            this.set(code, BidiType.AN);
        }
        private void setAN(int code1, int code2) {
            this.setRange(code1, code2, BidiType.AN);
        }
        private void setCS(int code) {
            this.set(code, BidiType.CS);
        }
        private void setCS(int code1, int code2) {
            this.setRange(code1, code2, BidiType.CS);
        }
        private void setB(int code) {
            this.set(code, BidiType.B);
        }
        private void setB(int code1, int code2) {
            this.setRange(code1, code2, BidiType.B);
        }
        private void setS(int code) {
            this.set(code, BidiType.S);
        }
        private void setS(int code1, int code2) {
            this.setRange(code1, code2, BidiType.S);
        }
        private void setWS(int code) {
            this.set(code, BidiType.WS);
        }
        private void setWS(int code1, int code2) {
            this.setRange(code1, code2, BidiType.WS);
        }
        private void setBN(int code) {
            this.set(code, BidiType.BN);
        }
        private void setBN(int code1, int code2) {
            this.setRange(code1, code2, BidiType.BN);
        }
        private void setNSM(int code) {
            this.set(code, BidiType.NSM);
        }
        private void setNSM(int code1, int code2) {
            this.setRange(code1, code2, BidiType.NSM);
        }
        private void setAL(int code) {
            this.set(code, BidiType.AL);
        }
        private void setAL(int code1, int code2) {
            this.setRange(code1, code2, BidiType.AL);
        }
        /// <summary>
        /// The five embedding and override controls have only single-code helpers, and the
        /// constructor calls each of them once.
        /// </summary>
        private void setLRO(int code) {
            this.set(code, BidiType.LRO);
        }
        private void setLRE(int code) {
            this.set(code, BidiType.LRE);
        }
        private void setRLO(int code) {
            this.set(code, BidiType.RLO);
        }
        private void setRLE(int code) {
            this.set(code, BidiType.RLE);
        }
        private void setPDF(int code) {
            this.set(code, BidiType.PDF);
        }

        /// <summary>
        /// Order matters here. The L fill must run first, and each later section overwrites slots,
        /// so a code named in two sections ends up with the type of the later call. Moving a
        /// section can therefore change the result for any code it shares with another section.
        /// </summary>
        public BidiTypeResolver() {
            // Every slot, including 0xFFFF, starts as L, so any code that no section names reports
            // L. Examples are 'A' at 0x0041 and any surrogate unit in 0xD800–0xDFFF.
            for(int i=0;i<=MAX_INDEX;i++) {
                _values[i] = BidiType.L;
            }

            ////////////////////////////////////////////////////////////
            // Right to left
            this.setR(0x0590);
            // These single R codes (0x0590, 0x05A2, 0x05BA, 0x05BE, 0x05C0, 0x05C3) fill the gaps
            // between the Hebrew NSM ranges set later. From 0x05C5 to 0x05FF the adjoining ranges
            // below make the whole run R.
            this.setR(0x05A2);
            this.setR(0x05BA);
            this.setR(0x05BE);
            this.setR(0x05C0);
            this.setR(0x05C3);
            this.setR(0x05C5, 0x05CF);
            this.setR(0x05D0, 0x05EA);
            this.setR(0x05EB, 0x05EF);
            this.setR(0x05F0, 0x05F2);
            this.setR(0x05F3, 0x05F4);
            this.setR(0x05F5, 0x05FF);
            // This is one broad R block. The AL section ends at 0x07BF just below it, so 0x07BF
            // reports AL and 0x07C0 reports R.
            this.setR(0x07C0, 0x08FF);
            // The right-to-left mark 0x200F is R. The left-to-right mark 0x200E is named nowhere,
            // so it keeps L from the fill.
            this.setR(0x200F);
            // The run 0xFB1D–0xFB4F is R except for 0xFB1E, which the NSM section sets, and
            // 0xFB29, which the ET section sets.
            this.setR(0xFB1D);
            this.setR(0xFB1F, 0xFB28);
            this.setR(0xFB2A, 0xFB36);
            this.setR(0xFB37);
            this.setR(0xFB38, 0xFB3C);
            this.setR(0xFB3D);
            this.setR(0xFB3E);
            this.setR(0xFB3F);
            this.setR(0xFB40, 0xFB41);
            this.setR(0xFB42);
            this.setR(0xFB43, 0xFB44);
            this.setR(0xFB45);
            this.setR(0xFB46, 0xFB4F);
            this.setR(0x10800, 0x10805);
            this.setR(0x10806, 0x10807);
            this.setR(0x10808);
            this.setR(0x10809);
            this.setR(0x1080A, 0x10835);
            this.setR(0x10836);
            this.setR(0x10837, 0x10838);
            this.setR(0x10839, 0x1083B);
            this.setR(0x1083C);
            this.setR(0x1083D, 0x1083E);
            this.setR(0x1083F);
            this.setR(0x10840, 0x10FFF);

            ////////////////////////////////////////////////////////////
            // European numbers
            this.setEN(0x0030, 0x0039);
            this.setEN(0x00B2, 0x00B3);
            this.setEN(0x00B9);
            // These digits are EN, not AN, so getIsArabic and getIsArabicNotANumeral both return
            // false for them, even though their neighbours 0x06FA onward are AL.
            this.setEN(0x06F0, 0x06F9);
            this.setEN(0x2070);
            this.setEN(0x2074, 0x2079);
            this.setEN(0x2080, 0x2089);
            // This range, plus the single 0x24EA below, are the EN codes near here. The ON section
            // resumes at 0x24EB, so 0x249C–0x24E9 keep L.
            this.setEN(0x2460, 0x249B);
            this.setEN(0x24EA);
            // The fullwidth digits get the same EN class as the ASCII digits 0x0030–0x0039.
            this.setEN(0xFF10, 0xFF19);
            this.setEN(0x1D7CE, 0x1D7FF);

            ////////////////////////////////////////////////////////////
            // European number separators
            this.setES(0x002F);
            // This code (the fullwidth solidus) and '/' (0x002F) just above are the only two ES
            // codes.
            this.setES(0xFF0F);

            ////////////////////////////////////////////////////////////
            // European number terminators
            this.setET(0x0023);
            this.setET(0x0024);
            this.setET(0x0025);
            // '+' here and '-' (0x002D) next get ET in this table, like '#', '$' and '%' just
            // above.
            this.setET(0x002B);
            this.setET(0x002D);
            // The cent, pound, currency and yen signs at 0x00A2–0x00A5 are ET.
            this.setET(0x00A2, 0x00A5);
            this.setET(0x00B0);
            this.setET(0x00B1);
            this.setET(0x066A);
            this.setET(0x09F2, 0x09F3);
            this.setET(0x0AF1);
            this.setET(0x0BF9);
            this.setET(0x0E3F);
            this.setET(0x17DB);
            this.setET(0x2030, 0x2034);
            this.setET(0x207A, 0x207B);
            this.setET(0x208A, 0x208B);
            // The currency sign run 0x20A0–0x20B1 is ET as one range.
            this.setET(0x20A0, 0x20B1);
            this.setET(0x212E);
            // The minus sign 0x2212 and the minus-or-plus sign 0x2213 are ET. The ON ranges
            // 0x21F4–0x2211 and 0x2214–0x22FF are written around exactly these two codes.
            this.setET(0x2212, 0x2213);
            this.setET(0xFB29);
            this.setET(0xFE5F);
            this.setET(0xFE62);
            this.setET(0xFE63);
            this.setET(0xFE69);
            this.setET(0xFE6A);
            this.setET(0xFF03);
            this.setET(0xFF04);
            this.setET(0xFF05);
            this.setET(0xFF0B);
            this.setET(0xFF0D);
            this.setET(0xFFE0, 0xFFE1);
            this.setET(0xFFE5, 0xFFE6);

            ////////////////////////////////////////////////////////////
            // Arabic numbers
            this.setAN(0x0660, 0x0669);
            // This range and 0x0660–0x0669 above are all the AN codes. 0x066A between them is ET
            // and 0x066D after them is AL, so the Arabic digit area is split three ways.
            this.setAN(0x066B, 0x066C);

            ////////////////////////////////////////////////////////////
            // Common number separators
            this.setCS(0x002C);
            this.setCS(0x002E);
            this.setCS(0x003A);
            // The no-break space is CS, like ',', '.' and ':' around it, and not WS.
            this.setCS(0x00A0);
            this.setCS(0x060C);
            this.setCS(0xFE50);
            this.setCS(0xFE52);
            this.setCS(0xFE55);
            this.setCS(0xFF0C);
            this.setCS(0xFF0E);
            this.setCS(0xFF1A);

            ////////////////////////////////////////////////////////////
            // Block separator
            this.setB(0x000A);
            // CR here, LF above, 0x001C–0x001E, NEL 0x0085 and the paragraph separator 0x2029 are
            // B. By contrast, 0x001F goes to S and the line separator 0x2028 goes to WS.
            this.setB(0x000D);
            this.setB(0x001C, 0x001E);
            this.setB(0x0085);
            this.setB(0x2029);

            ////////////////////////////////////////////////////////////
            // Segment separator
            this.setS(0x0009);
            // Vertical tab, together with tab 0x0009 above and 0x001F below, makes up the only
            // three S codes.
            this.setS(0x000B);
            this.setS(0x001F);

            ////////////////////////////////////////////////////////////
            // WhiteSpace
            this.setWS(0x000C);
            // Space is WS, as is form feed 0x000C above it, which is not B. 0x2000–0x200A below
            // covers the sized spaces, and 0x200B is left to BN.
            this.setWS(0x0020);
            this.setWS(0x1680);
            this.setWS(0x180E);
            this.setWS(0x2000, 0x200A);
            this.setWS(0x2028);
            this.setWS(0x202F);
            this.setWS(0x205F);
            this.setWS(0x3000);

            ////////////////////////////////////////////////////////////
            // Other neutrals
            this.setON(0x0021, 0x0022);
            this.setON(0x0026, 0x0027);
            this.setON(0x0028);
            this.setON(0x0029);
            this.setON(0x002A);
            this.setON(0x003B);
            this.setON(0x003C, 0x003E);
            this.setON(0x003F, 0x0040);
            this.setON(0x005B);
            this.setON(0x005C);
            this.setON(0x005D);
            this.setON(0x005E);
            this.setON(0x005F);
            this.setON(0x0060);
            this.setON(0x007B);
            this.setON(0x007C);
            this.setON(0x007D);
            this.setON(0x007E);
            this.setON(0x00A1);
            this.setON(0x00A6, 0x00A7);
            this.setON(0x00A8);
            this.setON(0x00A9);
            this.setON(0x00AB);
            this.setON(0x00AC);
            this.setON(0x00AD);
            this.setON(0x00AE);
            this.setON(0x00AF);
            this.setON(0x00B4);
            this.setON(0x00B6);
            this.setON(0x00B7);
            this.setON(0x00B8);
            this.setON(0x00BB);
            this.setON(0x00BC, 0x00BE);
            this.setON(0x00BF);
            // The multiplication sign 0x00D7 and the division sign 0x00F7 are ON, while the
            // letters around them keep L.
            this.setON(0x00D7);
            this.setON(0x00F7);
            this.setON(0x02B9, 0x02BA);
            this.setON(0x02C2, 0x02C5);
            this.setON(0x02C6, 0x02CF);
            this.setON(0x02D2, 0x02DF);
            this.setON(0x02E5, 0x02ED);
            this.setON(0x02EF, 0x02FF);
            this.setON(0x0374, 0x0375);
            this.setON(0x037E);
            this.setON(0x0384, 0x0385);
            this.setON(0x0387);
            this.setON(0x03F6);
            this.setON(0x058A);
            this.setON(0x060E, 0x060F);
            this.setON(0x06E9);
            this.setON(0x0BF3, 0x0BF8);
            this.setON(0x0BFA);
            this.setON(0x0F3A);
            this.setON(0x0F3B);
            this.setON(0x0F3C);
            this.setON(0x0F3D);
            this.setON(0x169B);
            this.setON(0x169C);
            this.setON(0x17F0, 0x17F9);
            this.setON(0x1800, 0x1805);
            this.setON(0x1806);
            this.setON(0x1807, 0x180A);
            this.setON(0x1940);
            this.setON(0x1944, 0x1945);
            this.setON(0x19E0, 0x19FF);
            this.setON(0x1FBD);
            this.setON(0x1FBF, 0x1FC1);
            this.setON(0x1FCD, 0x1FCF);
            this.setON(0x1FDD, 0x1FDF);
            this.setON(0x1FED, 0x1FEF);
            this.setON(0x1FFD, 0x1FFE);
            // Together with the following calls through 0x2020–0x2027, all of 0x2010–0x2027
            // becomes ON. 0x2028 and 0x2029 keep the WS and B types set earlier.
            this.setON(0x2010, 0x2015);
            this.setON(0x2016, 0x2017);
            this.setON(0x2018);
            this.setON(0x2019);
            this.setON(0x201A);
            this.setON(0x201B, 0x201C);
            this.setON(0x201D);
            this.setON(0x201E);
            this.setON(0x201F);
            this.setON(0x2020, 0x2027);
            this.setON(0x2035, 0x2038);
            this.setON(0x2039);
            this.setON(0x203A);
            this.setON(0x203B, 0x203E);
            this.setON(0x203F, 0x2040);
            this.setON(0x2041, 0x2043);
            this.setON(0x2044);
            this.setON(0x2045);		// LEFT SQUARE BRACKET WITH QUILL
            this.setON(0x2046);		// RIGHT SQUARE BRACKET WITH QUILL
            this.setON(0x2047, 0x2051);
            this.setON(0x2052);
            this.setON(0x2053);
            this.setON(0x2054);
            this.setON(0x2057);
            this.setON(0x207C);
            this.setON(0x207D);
            this.setON(0x207E);
            this.setON(0x208C);
            this.setON(0x208D);
            this.setON(0x208E);
            this.setON(0x2100, 0x2101);
            this.setON(0x2103, 0x2106);
            this.setON(0x2108, 0x2109);
            this.setON(0x2114);
            this.setON(0x2116, 0x2118);
            this.setON(0x211E, 0x2123);
            this.setON(0x2125);
            this.setON(0x2127);
            this.setON(0x2129);
            this.setON(0x2132);
            this.setON(0x213A, 0x213B);
            this.setON(0x2140, 0x2144);
            this.setON(0x214A);
            this.setON(0x214B);
            this.setON(0x2153, 0x215F);
            this.setON(0x2190, 0x2194);
            this.setON(0x2195, 0x2199);
            this.setON(0x219A, 0x219B);
            this.setON(0x219C, 0x219F);
            this.setON(0x21A0);
            this.setON(0x21A1, 0x21A2);
            this.setON(0x21A3);
            this.setON(0x21A4, 0x21A5);
            this.setON(0x21A6);
            this.setON(0x21A7, 0x21AD);
            this.setON(0x21AE);
            this.setON(0x21AF, 0x21CD);
            this.setON(0x21CE, 0x21CF);
            this.setON(0x21D0, 0x21D1);
            this.setON(0x21D2);
            this.setON(0x21D3);
            this.setON(0x21D4);
            this.setON(0x21D5, 0x21F3);
            // This range and 0x2214–0x22FF leave exactly 0x2212–0x2213 out, and the ET section
            // covers those two codes.
            this.setON(0x21F4, 0x2211);
            this.setON(0x2214, 0x22FF);
            this.setON(0x2300, 0x2307);
            this.setON(0x2308, 0x230B);
            this.setON(0x230C, 0x231F);
            this.setON(0x2320, 0x2321);
            this.setON(0x2322, 0x2328);
            this.setON(0x2329);
            this.setON(0x232A);
            this.setON(0x232B, 0x2335);
            this.setON(0x237B);
            this.setON(0x237C);
            this.setON(0x237D, 0x2394);
            this.setON(0x2396, 0x239A);
            this.setON(0x239B, 0x23B3);
            this.setON(0x23B4);
            this.setON(0x23B5);
            this.setON(0x23B6);
            this.setON(0x23B7, 0x23D0);
            this.setON(0x2400, 0x2426);
            this.setON(0x2440, 0x244A);
            this.setON(0x24EB, 0x24FF);
            this.setON(0x2500, 0x25B6);
            this.setON(0x25B7);
            this.setON(0x25B8, 0x25C0);
            this.setON(0x25C1);
            this.setON(0x25C2, 0x25F7);
            this.setON(0x25F8, 0x25FF);
            this.setON(0x2600, 0x2617);
            this.setON(0x2619, 0x266E);
            this.setON(0x266F);
            this.setON(0x2670, 0x267D);
            this.setON(0x2680, 0x2691);
            this.setON(0x26A0, 0x26A1);
            this.setON(0x2701, 0x2704);
            this.setON(0x2706, 0x2709);
            this.setON(0x270C, 0x2727);
            this.setON(0x2729, 0x274B);
            this.setON(0x274D);
            this.setON(0x274F, 0x2752);
            this.setON(0x2756);
            this.setON(0x2758, 0x275E);
            this.setON(0x2761, 0x2767);
            this.setON(0x2768);
            this.setON(0x2769);
            this.setON(0x276A);
            this.setON(0x276B);
            this.setON(0x276C);
            this.setON(0x276D);
            this.setON(0x276E);
            this.setON(0x276F);
            this.setON(0x2770);
            this.setON(0x2771);
            this.setON(0x2772);
            this.setON(0x2773);
            this.setON(0x2774);
            this.setON(0x2775);
            this.setON(0x2776, 0x2793);
            this.setON(0x2794);
            this.setON(0x2798, 0x27AF);
            this.setON(0x27B1, 0x27BE);
            this.setON(0x27D0, 0x27E5);
            this.setON(0x27E6);
            this.setON(0x27E7);
            this.setON(0x27E8);
            this.setON(0x27E9);
            this.setON(0x27EA);
            this.setON(0x27EB);
            this.setON(0x27F0, 0x27FF);
            // A full 256-code block, 0x2800–0x28FF, is ON in one call.
            this.setON(0x2800, 0x28FF);
            this.setON(0x2900, 0x2982);
            // Each single call in the run 0x2983 through 0x2998 sets one slot. The result is the
            // same as one setON(0x2983, 0x2998) call, so merging or splitting such calls does not
            // change the table.
            this.setON(0x2983);
            this.setON(0x2984);
            this.setON(0x2985);
            this.setON(0x2986);
            this.setON(0x2987);
            this.setON(0x2988);
            this.setON(0x2989);
            this.setON(0x298A);
            this.setON(0x298B);
            this.setON(0x298C);
            this.setON(0x298D);
            this.setON(0x298E);
            this.setON(0x298F);
            this.setON(0x2990);
            this.setON(0x2991);
            this.setON(0x2992);
            this.setON(0x2993);
            this.setON(0x2994);
            this.setON(0x2995);
            this.setON(0x2996);
            this.setON(0x2997);
            this.setON(0x2998);
            this.setON(0x2999, 0x29D7);
            this.setON(0x29D8);
            this.setON(0x29D9);
            this.setON(0x29DA);
            this.setON(0x29DB);
            this.setON(0x29DC, 0x29FB);
            this.setON(0x29FC);
            this.setON(0x29FD);
            this.setON(0x29FE, 0x2AFF);
            this.setON(0x2B00, 0x2B0D);
            // These two ranges are ON, yet isChinese still returns true for them because it
            // ignores the table; the bidi type and the CJK test are independent. 0x2E9A between
            // the two ranges keeps L.
            this.setON(0x2E80, 0x2E99);
            this.setON(0x2E9B, 0x2EF3);
            this.setON(0x2F00, 0x2FD5);
            this.setON(0x2FF0, 0x2FFB);
            // From 0x3001 to 0x3020 every code is ON except 0x3005–0x3007, which no call names and
            // so keep L. 0x3000 stays WS.
            this.setON(0x3001, 0x3003);
            this.setON(0x3004);
            this.setON(0x3008);
            this.setON(0x3009);
            this.setON(0x300A);
            this.setON(0x300B);
            this.setON(0x300C);
            this.setON(0x300D);
            this.setON(0x300E);
            this.setON(0x300F);
            this.setON(0x3010);
            this.setON(0x3011);
            this.setON(0x3012, 0x3013);
            this.setON(0x3014);
            this.setON(0x3015);
            this.setON(0x3016);
            this.setON(0x3017);
            this.setON(0x3018);
            this.setON(0x3019);
            this.setON(0x301A);
            this.setON(0x301B);
            this.setON(0x301C);
            this.setON(0x301D);
            this.setON(0x301E, 0x301F);
            this.setON(0x3020);
            this.setON(0x3030);
            this.setON(0x3036, 0x3037);
            this.setON(0x303D);
            this.setON(0x303E, 0x303F);
            this.setON(0x309B, 0x309C);
            this.setON(0x30A0);
            this.setON(0x30FB);
            this.setON(0x321D, 0x321E);
            this.setON(0x3250);
            this.setON(0x3251, 0x325F);
            this.setON(0x327C, 0x327D);
            this.setON(0x32B1, 0x32BF);
            this.setON(0x32CC, 0x32CF);
            this.setON(0x3377, 0x337A);
            this.setON(0x33DE, 0x33DF);
            this.setON(0x33FF);
            // This ON range starts directly after 0x3400–0x4DBF, which isChinese accepts, and
            // isChinese rejects it.
            this.setON(0x4DC0, 0x4DFF);
            this.setON(0xA490, 0xA4C6);
            this.setON(0xFD3E);
            this.setON(0xFD3F);
            this.setON(0xFDFD);
            // Across these calls all of 0xFE30–0xFE4F ends up ON, which is the same span that
            // isChinese accepts. 0xFE50 is CS from the earlier section.
            this.setON(0xFE30);
            this.setON(0xFE31, 0xFE32);
            this.setON(0xFE33, 0xFE34);
            this.setON(0xFE35);
            this.setON(0xFE36);
            this.setON(0xFE37);
            this.setON(0xFE38);
            this.setON(0xFE39);
            this.setON(0xFE3A);
            this.setON(0xFE3B);
            this.setON(0xFE3C);
            this.setON(0xFE3D);
            this.setON(0xFE3E);
            this.setON(0xFE3F);
            this.setON(0xFE40);
            this.setON(0xFE41);
            this.setON(0xFE42);
            this.setON(0xFE43);
            this.setON(0xFE44);
            this.setON(0xFE45, 0xFE46);
            this.setON(0xFE47);
            this.setON(0xFE48);
            this.setON(0xFE49, 0xFE4C);
            this.setON(0xFE4D, 0xFE4F);
            this.setON(0xFE51);
            this.setON(0xFE54);
            this.setON(0xFE56, 0xFE57);
            this.setON(0xFE58);
            this.setON(0xFE59);
            this.setON(0xFE5A);
            this.setON(0xFE5B);
            this.setON(0xFE5C);
            this.setON(0xFE5D);
            this.setON(0xFE5E);
            this.setON(0xFE60, 0xFE61);
            this.setON(0xFE64, 0xFE66);
            this.setON(0xFE68);
            this.setON(0xFE6B);
            this.setON(0xFF01, 0xFF02);
            this.setON(0xFF06, 0xFF07);
            this.setON(0xFF08);
            this.setON(0xFF09);
            this.setON(0xFF0A);
            this.setON(0xFF1B);
            this.setON(0xFF1C, 0xFF1E);
            this.setON(0xFF1F, 0xFF20);
            this.setON(0xFF3B);
            this.setON(0xFF3C);
            this.setON(0xFF3D);
            this.setON(0xFF3E);
            this.setON(0xFF3F);
            this.setON(0xFF40);
            this.setON(0xFF5B);
            this.setON(0xFF5C);
            this.setON(0xFF5D);
            this.setON(0xFF5E);
            this.setON(0xFF5F);
            this.setON(0xFF60);
            this.setON(0xFF61);
            this.setON(0xFF62);
            this.setON(0xFF63);
            this.setON(0xFF64);
            this.setON(0xFF65);
            this.setON(0xFFE2);
            this.setON(0xFFE3);
            this.setON(0xFFE4);
            this.setON(0xFFE8);
            this.setON(0xFFE9, 0xFFEC);
            this.setON(0xFFED, 0xFFEE);
            this.setON(0xFFFC, 0xFFFD);
            this.setON(0x10101);
            this.setON(0x1D300, 0x1D356);

            ////////////////////////////////////////////////////////////
            // Boundary neutrals
            this.setBN(0x0000, 0x0008);
            // Together with 0x0000–0x0008 above and the two ranges below, this leaves only
            // 0x0009–0x000D, 0x001C–0x001F and 0x0085 among the control codes. Those have already
            // been given S, B or WS, so every code in 0x0000–0x001F and 0x007F–0x009F ends up with
            // exactly one non-L type.
            this.setBN(0x000E, 0x001B);
            this.setBN(0x007F, 0x0084);
            this.setBN(0x0086, 0x009F);
            this.setBN(0x070F);
            // The zero width space 0x200B and the joiners 0x200C–0x200D are BN. They sit between
            // the WS run ending at 0x200A and the R mark at 0x200F.
            this.setBN(0x200B);
            this.setBN(0x200C, 0x200D);
            this.setBN(0x2060, 0x2063);
            this.setBN(0x206A, 0x206F);
            // 0xFEFF is BN. It comes just after the AL run that ends at 0xFEFE.
            this.setBN(0xFEFF);
            this.setBN(0xFFF9, 0xFFFB);
            this.setBN(0x1D173, 0x1D17A);
            this.setBN(0xE0001);
            this.setBN(0xE0020, 0xE007F);

            ////////////////////////////////////////////////////////////
            // Non spacing marks
            this.setNSM(0x0300, 0x0357);
            // Together with 0x0300–0x0357 above, these combining marks are NSM. 0x0358–0x035C are
            // not named and keep L.
            this.setNSM(0x035D, 0x036F);
            this.setNSM(0x0483, 0x0486);
            this.setNSM(0x0488, 0x0489);
            // These Hebrew ranges interleave with the single R codes set earlier without
            // overlapping them, so the order between the two sections does not matter for these
            // slots.
            this.setNSM(0x0591, 0x05A1);
            this.setNSM(0x05A3, 0x05B9);
            this.setNSM(0x05BB, 0x05BD);
            this.setNSM(0x05BF);
            this.setNSM(0x05C1, 0x05C2);
            this.setNSM(0x05C4);
            // This starts the NSM span that getIsArabic and getIsArabicNotANumeral accept (0x0610
            // to 0x06ED). The NSM calls up to 0x06EA–0x06ED fall inside it, while 0x0711 and later
            // do not.
            this.setNSM(0x0610, 0x0615);
            this.setNSM(0x064B, 0x0658);
            this.setNSM(0x0670);
            this.setNSM(0x06D6, 0x06DC);
            this.setNSM(0x06DE);
            // Together with 0x06DE above, this makes 0x06DE–0x06E4 one NSM run. 0x06DD, between
            // this run and 0x06DC, is AL.
            this.setNSM(0x06DF, 0x06E4);
            this.setNSM(0x06E7, 0x06E8);
            this.setNSM(0x06EA, 0x06ED);
            this.setNSM(0x0711);
            this.setNSM(0x0730, 0x074A);
            this.setNSM(0x07A6, 0x07B0);
            this.setNSM(0x0901, 0x0902);
            this.setNSM(0x093C);
            this.setNSM(0x0941, 0x0948);
            this.setNSM(0x094D);
            this.setNSM(0x0951, 0x0954);
            this.setNSM(0x0962, 0x0963);
            this.setNSM(0x0981);
            this.setNSM(0x09BC);
            this.setNSM(0x09C1, 0x09C4);
            this.setNSM(0x09CD);
            this.setNSM(0x09E2, 0x09E3);
            this.setNSM(0x0A01, 0x0A02);
            this.setNSM(0x0A3C);
            this.setNSM(0x0A41, 0x0A42);
            this.setNSM(0x0A47, 0x0A48);
            this.setNSM(0x0A4B, 0x0A4D);
            this.setNSM(0x0A70, 0x0A71);
            this.setNSM(0x0A81, 0x0A82);
            this.setNSM(0x0ABC);
            this.setNSM(0x0AC1, 0x0AC5);
            this.setNSM(0x0AC7, 0x0AC8);
            this.setNSM(0x0ACD);
            this.setNSM(0x0AE2, 0x0AE3);
            this.setNSM(0x0B01);
            this.setNSM(0x0B3C);
            this.setNSM(0x0B3F);
            this.setNSM(0x0B41, 0x0B43);
            this.setNSM(0x0B4D);
            this.setNSM(0x0B56);
            this.setNSM(0x0B82);
            this.setNSM(0x0BC0);
            this.setNSM(0x0BCD);
            this.setNSM(0x0C3E, 0x0C40);
            this.setNSM(0x0C46, 0x0C48);
            this.setNSM(0x0C4A, 0x0C4D);
            this.setNSM(0x0C55, 0x0C56);
            this.setNSM(0x0CBC);
            this.setNSM(0x0CCC, 0x0CCD);
            this.setNSM(0x0D41, 0x0D43);
            this.setNSM(0x0D4D);
            this.setNSM(0x0DCA);
            this.setNSM(0x0DD2, 0x0DD4);
            this.setNSM(0x0DD6);
            this.setNSM(0x0E31);
            this.setNSM(0x0E34, 0x0E3A);
            this.setNSM(0x0E47, 0x0E4E);
            this.setNSM(0x0EB1);
            this.setNSM(0x0EB4, 0x0EB9);
            this.setNSM(0x0EBB, 0x0EBC);
            this.setNSM(0x0EC8, 0x0ECD);
            this.setNSM(0x0F18, 0x0F19);
            this.setNSM(0x0F35);
            this.setNSM(0x0F37);
            this.setNSM(0x0F39);
            this.setNSM(0x0F71, 0x0F7E);
            this.setNSM(0x0F80, 0x0F84);
            this.setNSM(0x0F86, 0x0F87);
            this.setNSM(0x0F90, 0x0F97);
            this.setNSM(0x0F99, 0x0FBC);
            this.setNSM(0x0FC6);
            this.setNSM(0x102D, 0x1030);
            this.setNSM(0x1032);
            this.setNSM(0x1036, 0x1037);
            this.setNSM(0x1039);
            this.setNSM(0x1058, 0x1059);
            this.setNSM(0x1712, 0x1714);
            this.setNSM(0x1732, 0x1734);
            this.setNSM(0x1752, 0x1753);
            this.setNSM(0x1772, 0x1773);
            this.setNSM(0x17B7, 0x17BD);
            this.setNSM(0x17C6);
            this.setNSM(0x17C9, 0x17D3);
            this.setNSM(0x17DD);
            this.setNSM(0x180B, 0x180D);
            this.setNSM(0x18A9);
            this.setNSM(0x1920, 0x1922);
            this.setNSM(0x1927, 0x1928);
            this.setNSM(0x1929, 0x192B);
            this.setNSM(0x1932);
            this.setNSM(0x1939, 0x193B);
            // The calls from here to 0x20EA make all of 0x20D0–0x20EA NSM. getIsArabic rejects
            // these marks because they lie above 0x06ED.
            this.setNSM(0x20D0, 0x20DC);
            this.setNSM(0x20DD, 0x20E0);
            this.setNSM(0x20E1);
            this.setNSM(0x20E2, 0x20E4);
            this.setNSM(0x20E5, 0x20EA);
            this.setNSM(0x302A, 0x302F);
            this.setNSM(0x3099, 0x309A);
            this.setNSM(0xFB1E);
            this.setNSM(0xFE00, 0xFE0F);
            this.setNSM(0xFE20, 0xFE23);
            this.setNSM(0x1D167, 0x1D169);
            this.setNSM(0x1D17B, 0x1D182);
            this.setNSM(0x1D185, 0x1D18B);
            this.setNSM(0x1D1AA, 0x1D1AD);
            this.setNSM(0xE0100, 0xE01EF);

            ////////////////////////////////////////////////////////////
            // Arabic Types        
            this.setAL(0x0600, 0x0603);
            // Once the AL calls have run, every code from 0x0600 to 0x06FF has a type other than
            // L. AL takes each code the CS, ON, AN, ET, NSM and EN calls did not, for example
            // 0x066D right after the AN run.
            this.setAL(0x0604, 0x060B);
            this.setAL(0x060D);
            this.setAL(0x0616, 0x061A);
            this.setAL(0x061B);
            this.setAL(0x061C, 0x061E);
            this.setAL(0x061F);
            this.setAL(0x0620);
            this.setAL(0x0621, 0x063A);
            this.setAL(0x063B, 0x063F);
            this.setAL(0x0640);
            this.setAL(0x0641, 0x064A);
            this.setAL(0x0659, 0x065F);
            this.setAL(0x066D);
            this.setAL(0x066E, 0x066F);
            this.setAL(0x0671, 0x06D3);
            this.setAL(0x06D4);
            this.setAL(0x06D5);
            this.setAL(0x06DD);
            this.setAL(0x06E5, 0x06E6);
            this.setAL(0x06EE, 0x06EF);
            this.setAL(0x06FA, 0x06FC);
            this.setAL(0x06FD, 0x06FE);
            this.setAL(0x06FF);
            // 0x0700–0x070E is AL. 0x070F was set to BN earlier, 0x0710 is AL again, and 0x0711 is
            // NSM.
            this.setAL(0x0700, 0x070D);
            this.setAL(0x070E);
            this.setAL(0x0710);
            this.setAL(0x0712, 0x072F);
            this.setAL(0x074B, 0x074C);
            this.setAL(0x074D, 0x074F);
            this.setAL(0x0750, 0x077F);
            this.setAL(0x0780, 0x07A5);
            this.setAL(0x07B1);
            this.setAL(0x07B2, 0x07BF);
            // The AL runs 0xFB50–0xFD3D and 0xFD40–0xFDCF surround 0xFD3E–0xFD3F, which are ON.
            this.setAL(0xFB50, 0xFBB1);
            this.setAL(0xFBB2, 0xFBD2);
            this.setAL(0xFBD3, 0xFD3D);
            this.setAL(0xFD40, 0xFD4F);
            this.setAL(0xFD50, 0xFD8F);
            this.setAL(0xFD90, 0xFD91);
            this.setAL(0xFD92, 0xFDC7);
            this.setAL(0xFDC8, 0xFDCF);
            this.setAL(0xFDF0, 0xFDFB);
            // 0xFDFD is not named here because the ON section set it, so 0xFDF0–0xFDFF is AL
            // except for that one code.
            this.setAL(0xFDFC);
            this.setAL(0xFDFE, 0xFDFF);
            // From here to 0xFEFE the codes are AL. The next code, 0xFEFF, is BN.
            this.setAL(0xFE70, 0xFE74);
            this.setAL(0xFE75);
            this.setAL(0xFE76, 0xFEFC);
            this.setAL(0xFEFD, 0xFEFE);

            ////////////////////////////////////////////////////////////

            this.setLRO(0x202D);

            // The embedding and override controls 0x202A–0x202E each get a type used by no other
            // code, which is what lets getRequiresBidiOrShaping detect RLE, RLO and PDF by type
            // alone.
            this.setRLO(0x202E);

            this.setLRE(0x202A);

            this.setRLE(0x202B);

            // This is the constructor's last write, so nothing after it can replace a slot.
            this.setPDF(0x202C);
        }
        /// <summary>
        /// The field is declared after the constructor, but field initializers run before the
        /// constructor body, so this array of MAX_INDEX + 1 = 65,536 entries already exists when
        /// the L fill starts. The index is the code value itself.
        /// </summary>
        private BidiType[] _values = new BidiType[MAX_INDEX+1];
        /// <summary>
        /// Given the utf16 representation of a character, return the bidirectional type.
        /// </summary>
        /// <param name="ch">UTF-16 encoded character</param>
        /// <returns></returns>
        public BidiType getType(int ch) {
            // Returns the stored class for 0 through 0xFFFF. Any negative value or anything above
            // 0xFFFF gets ON without touching the table. Examples: getType(0x0041) is L from the
            // fill, getType(0x05D0) is R, and getType(0x0660) is AN.
            if (ch >= 0 && ch <= MAX_INDEX) {
                return _values[ch];
            } else return BidiType.ON;
        }

        /// <summary>
        /// 0xFFFF is the largest 16-bit value, so table lookups cover only codes from 0 to 0xFFFF.
        /// </summary>
        private const int MAX_INDEX = 0xffff;

        /// <summary>
        /// Works from fixed ranges, not the bidi table, and takes a char, so only codes up to
        /// 0xFFFF can be tested. Gaps between ranges return false: 0x3042 lies between 0x303F and
        /// 0x31C0 and gives false, while 0x4E2D falls in 0x4E00–0x9FFF and gives true.
        /// 0x3000–0x303F counts even though the table gives 0x3000 WS and most of that run ON.
        /// </summary>
        public bool isChinese(char ch) {
            if (ch >= 0x2E80 && ch <= 0x2EFF) {//11904-12031
                return true;
            } else if (ch >= 0x2F00 && ch <= 0x2FDF) {//12032-12255
                return true;
            } else if (ch >= 0x3000 && ch <= 0x303F) {//12288-12351
                return true;
            } else if (ch >= 0x31C0 && ch <= 0x31EF) {//12736-12783
                return true;
            } else if (ch >= 0x3200 && ch <= 0x32FF) {//12800-13055
                return true;
            } else if (ch >= 0x3300 && ch <= 0x33FF) {//13056-13311
                return true;
            } else if (ch >= 0x3400 && ch <= 0x4DBF) {//13312-19903
                return true;
            } else if (ch >= 0x4E00 && ch <= 0x9FFF) {//19968-40959
                return true;
            } else if (ch >= 0xF900 && ch <= 0xFAFF) {//63744-64255
                return true;
            } else if (ch >= 0xFE30 && ch <= 0xFE4F) {//65072-65103
                return true;
            } else return false;
        }

        /// <summary>
        /// Determine if character depends on bidi or shaping algorithms
        /// </summary>
        /// <param name="ch">UTF-16 encoded character</param>
        /// <returns>true if character is arabic, an embedding or override control, or from a script that needs shaping</returns>
        public bool getRequiresBidiOrShaping(int ch)
        {
            // The bidi type alone can settle the answer: AL, RLE, RLO, PDF and AN return true at
            // once. Every other type, including R, LRE, LRO and NSM, falls through to the language
            // check below.
            BidiType t = this.getType(ch);
            switch (t)
            {
                case BidiType.AL:
                case BidiType.RLE:
                case BidiType.RLO:
                case BidiType.PDF:
                case BidiType.AN:
                    return true;
                default: break;
            }

            // The language is consulted only when the type did not decide. The four listed values
            // return true, and any other value reaches the final false.
            elang lang = ControlCodeUtils.getLanguage(ch);
            switch (lang)
            {
                case elang.syriac:
                case elang.hangul:
                case elang.emojiskintone:
                case elang.han_han:
                    return true;
                default: break;
            }

            return false;
        }


        /// <summary>
        ///Determine if character is of Arabic Type: either 0627.., 0301.. or NSM! or Arabic Numerals
        /// </summary>
        /// <param name="ch">UTF-16 encoded character</param>
        /// <returns>true if character is Arabic Type: either 0627.., 0301.. or NSM! or Arabic Numerals</returns>
        public bool getIsArabic(int ch)
        {
            // AL and AN return true immediately, so the Arabic-Indic digits 0x0660–0x0669 count,
            // while the EN digits 0x06F0–0x06F9 do not.
            BidiType t = this.getType(ch);
            if (t == BidiType.AL || BidiType.AN == t) return true;

            // An NSM counts only inside 0x0610–0x06ED: 0x064B gives true, while 0x0300 or 0x0711
            // gives false. A code in that span with any type other than AL, AN or NSM reaches the
            // final false.
            if (t == BidiType.NSM)
            {
                return (ch >= 0x610 && ch <= 0x6ed);
            }
            return false;
        }

        /// <summary>
        ///Determine if character is of Arabic Type: either 0627.., 0301.. or NSM!</summary>
        /// but not Arabic Numerals
        /// <param name="ch">UTF-16 encoded character</param>
        /// <returns>true if character is Arabic Type: either 0627.., 0301.. or NSM! </returns>
        public bool getIsArabicNotANumeral(int ch)
        {
            // This is the same test as getIsArabic without the AN case. 0x0660 returns true there
            // but false here, because AN is neither AL nor NSM.
            BidiType t = this.getType(ch);
            if (t == BidiType.AL) return true;

            // The NSM bounds match those in getIsArabic, so the two methods differ only on AN
            // codes.
            if (t == BidiType.NSM)
            {
                return (ch >= 0x610 && ch <= 0x6ed);
            }
            return false;
        }
    }
}
