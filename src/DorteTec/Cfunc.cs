/*
 * Draws text into a Bitmap, either with a system font through GDI+ or from font sheets stored as
 * 1-bit BMP files, and holds small C-style file helpers used by that drawing. QuickBlit maps the
 * requested size to a sheet size and a scale, then either draws with "Arial Narrow" or hands the
 * string to ufontblit. ufontblit finds the sheet file and cell for each character and calls
 * fileblit, which reads that cell straight from the BMP bytes and plots it through putpixel.
 * Widths flow back up the same path: fileblit reports how far right it drew, ufontblit adds those
 * into an advance, and QuickBlit returns it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;



namespace DorteTec
{
	internal static class Cfunc
	{
        const int SEEK_SET  = 1;
		
        /// <summary>
        /// Reads one byte, or two bytes as a little-endian value with the low byte first, into
        /// onebyte; for any other bytes*blocks product onebyte keeps the value it had.
        /// </summary>
        public static void fread (ref int onebyte, int bytes, int blocks, FileStream ptr_myfile)
        {

            if (bytes*blocks == 1)
            {
                onebyte = ptr_myfile.ReadByte();
            }
            if (bytes * blocks == 2)
            {
                onebyte = ptr_myfile.ReadByte() + ptr_myfile.ReadByte() * 256;
            }


        }
        /// <summary>
        /// origin is not used: pos is always measured from the start of the stream.
        /// </summary>
        public static void SeekTo (FileStream ptr_myfile, long pos, int origin)
        {
            ptr_myfile.Seek(pos, SeekOrigin.Begin);


        }
        /// <summary>
        /// Accepts null, so a caller can close a stream it never opened, as fileblit does when the
        /// font file is missing.
        /// </summary>
        public static void fclose (FileStream ptr_myfile)
        {
            if (ptr_myfile != null)
            {
                ptr_myfile.Close();
            }

        }

        /// <summary>
        /// Plots only inside the bitmap and drops coordinates past any edge, so glyphs can start or
        /// run off the edges without checks in the callers.
        /// </summary>
        public static void putpixel(Bitmap mybmp, int x, int y, Color c)
        {

            if (x >= mybmp.Width || x < 0)
            {
                //nothing
            }
            else
            {
                if (y >= mybmp.Height || y < 0)
                {
                    //nothing
                }
                else
                {
                    mybmp.SetPixel(x, y, c);
                }
            }

        }

        /// <summary>
        /// Draws unicode at (xpos, ypos) and returns the width it advanced, in pixels. A ypos below
        /// the bottom edge draws nothing and returns 0; a ypos equal to the height still draws.
        /// </summary>
        public static int QuickBlit(string unicode, int xpos, int ypos, int fsz, Color color, Color color2, Bitmap mybmp, int mode, bool fixedwid)
		{
            if (ypos > mybmp.Height)
            {
                return 0;
            }
            // sx and sy are the scale handed to fileblit, where a positive value multiplies each
            // sheet pixel and a negative one divides by its magnitude; ssz is the point size for
            // the system-font path.
            int sx = 0;
            int sy = 0;
            int ssz = 64;
            
            // Each case picks a sheet size (32 or 24) and a scale that yields the request: 64 is
            // the 32 sheet doubled, 48 the 24 sheet doubled, 16 the 32 sheet halved and 8 the 32
            // sheet quartered. Any unlisted size uses the 24 sheet at scale 1 and keeps ssz at 64.
            switch (fsz)
            {
                case 64:
                    ssz = 48;
                    fsz = 32;
                    sx = 2;
                    sy = 2;
                    break;
                case 48:
                    ssz = 40;
                    fsz = 24;
                    sx = 2;
                    sy = 2;
                    break;
                case 32:
                    ssz = 24;
                    fsz = 32;
                    sx = 1;
                    sy = 1;
                    break;
                case 24:
                    ssz = 16;
                    fsz = 24;
                    sx = 1;
                    sy = 1;
                    break;
                case 16:
                    ssz = 12;
                    fsz = 32;
                    sx = -2;
                    sy = -2;
                    break;
                case 12:
                    ssz = 9;
                    fsz = 24;
                    sx = -2;
                    sy = -2;
                    break;
                case 8:
                    ssz = 6;
                    fsz = 32;
                    sx = -4;
                    sy = -4;
                    break;
                default:
                    fsz = 24;
                    sx = 1;
                    sy = 1;
                    break;
            }


            int ret=0;

			Graphics g = Graphics.FromImage(mybmp);
			
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			System.Drawing.Font font =new System.Drawing.Font("Arial Narrow", ssz);
			System.Drawing.SolidBrush br=new System.Drawing.SolidBrush(color);
			
			// Mode 0 is treated as mode 1, so only modes other than 0 and 1 reach the bitmap
			// sheets.
			if (mode == 0)
			{
				mode=1;
			}
			
			
			
			if (mode==1)
			{
                if (fixedwid)
                {
                    // Fixed width places each character at 80 percent of the measured width of
                    // "x": with "x" 20 pixels wide, characters sit 16 pixels apart and five of
                    // them return 80.
                    int thewid = TextRenderer.MeasureText("x",font).Width;
                    int move;
                    for (int c = 0; c < unicode.Length; c++)
                    {
                        move = (int)(c * thewid * 0.8f);
                        g.DrawString(VisualBasicCompat.SafeSub(unicode, c, 1), font, br, new System.Drawing.Point(xpos + move, ypos));
                        

                    }
                    ret = (int)(unicode.Length * thewid * 0.8f);
                }
                else
                {   //typical way
                    g.DrawString(unicode, font, br, new System.Drawing.Point(xpos, ypos));
                    // The returned width comes from TextRenderer, not from the DrawString call
                    // that did the drawing.
                    ret = TextRenderer.MeasureText(unicode, font).Width;
                }
			}
			else
			{
				// On this path fsz is already the sheet size, and sx, sy are the scale chosen in
				// the switch above.
				ret = ufontblit(unicode, xpos, ypos, sx, sy, fsz, color, color2, mybmp, fixedwid);
			}
			
			
			
		
            // The Graphics, font and brush are created before the mode test, so they are released
            // here on both paths.
            g.Dispose();
            font.Dispose();
            br.Dispose();
			return ret;
		}
        public static int QuickBlit(string unicode, int xpos, int ypos, int fsz, Color color, Color color2, Bitmap mybmp)
        {
            return QuickBlit(unicode, xpos, ypos, fsz, color, color2, mybmp, 0, false);
        }

        /// <summary>
        /// Draws each character from the font sheet files at the current advance and returns the
        /// total advance in pixels; null or empty text returns 0.
        /// </summary>
        public static int ufontblit(string unicode, int xpos, int ypos, int sx, int sy, int fsz, Color color, Color color2, Bitmap mybmp, bool fixedwid)
        {
            if (unicode == null)
            {
                return 0;
            }

            if (unicode.Length == 0)
            {
                return 0;
            }

            // Each sheet holds vsize*vsize = 1024 cells in a 32 by 32 grid; vfsz and vfsz2 are the
            // cell width and height in sheet pixels.
            float sxy = 0.8F;
            int zwid = -1;
            int vsize = 32;
            int cell = 67;
            int vfsz = fsz;
            int vfsz2 = fsz;
            int uptr = 0;
            int xoff = 0;
            int sheet = 0;
            string fname = "/fnt/font" + fsz.ToString() + "/" + fsz.ToString();
            // Size 24 is read from the 48 pixel sheet. The cell width doubles to 48 while vfsz2,
            // the cell height and row step, stays 24. To keep the drawn width, scale 1 becomes
            // horizontal division by 2, a negative scale divides twice as much (-2 becomes -4) and
            // a positive one is halved (2 becomes 1); sy changes only in the first case.
            if (fname == "/fnt/font24/24")
            {
                fname = "/fnt/font48x/48";
                switch (sx)
                {
                    case 1:
                        sx = -2;
                        sy = -1;
                        break;
                    case int n when n < 0:
                        sx = sx * 2;
                        break;
                    case int n when n > 0:
                        sx = sx / 2;
                        break;
                }
                vfsz = vfsz * 2;
            }
            // dunit is the nominal advance: 80 percent of the cell width, scaled like the glyph.
            // For fsz 32 with sx -2, 32*0.8 = 25.6 is cut to 25, and 25 / 2 = 12. For fsz 24 at
            // scale 1, 48*0.8 gives 38, halved to 19.
            int dunit =(int)(vfsz * sxy);
            if (sx < 0)
            {
                dunit = dunit / (-sx);
            }
            else
            {
                dunit = dunit * sx;
            }
            do
            {
                // The loop ends after the last character, whatever its code; the 9999999 count
                // is only an upper bound.
                if (uptr < unicode.Length)
                {
                    cell = VisualBasicCompat.AscW(unicode.Substring(uptr, 1));
                }
                else
                {
                    cell = 0;
                }
                // Splits the UTF-16 code into a sheet number and a cell. "A" (65) is sheet 0, cell
                // 65, which lies in column 65 % 32 = 1 and row 65 / 32 = 2.
                sheet = cell / (vsize * vsize);
                cell = cell % (vsize * vsize);

                string inp;
                

                // Sheet files are named with a four-digit sheet number, so sheet 0 at size 32 is
                // respath + "/fnt/font32/32-0000.bmp".
                inp = AppCore.respath + fname + "-" + VisualBasicCompat.Right("0000" + sheet.ToString(), 4) + ".bmp";
                
                // Cell 0 of a later sheet (code 1024, the ideographic space 12288 and so on) is a
                // character too; only code 0 draws nothing.
                if (cell > 0 || sheet > 0)
                {
                    // A character starting at or past the right edge is neither drawn nor counted
                    // in xoff.
                    if (xpos + xoff < mybmp.Width)
                    {   // Need not Draw if outside view
                        zwid = fileblit(inp, xpos + xoff, ypos, (cell % vsize) * vfsz, (cell / vsize) * vfsz2, vfsz, vfsz2, sx, sy, color, color2, mybmp);
                        // fileblit returns -1 when it set no pixel, as for a space, so the advance
                        // falls back to a third of dunit; fixed width then replaces either value
                        // with dunit.
                        if (zwid < 0)
                        {
                            zwid = dunit / 3;
                        }
                        if (fixedwid)
                        {
                            zwid = dunit;
                        }
                        xoff = xoff + zwid + 1; // Kerning adjustment
                    }
                }
               
                uptr++;
            } while (!((uptr >= unicode.Length) || (uptr >= 9999999)));


            return xoff;
        }
		


        /// <summary>
        /// Copies a szx by szy cell whose top-left is (offx, offy) in a 1-bit-per-pixel BMP file
        /// onto mybmp at (scrx, scry) with scale sclx, scly. It returns the rightmost extent of the
        /// pixels it set, relative to scrx, or -1 when it set none.
        /// </summary>
        public static int fileblit (string fname, int scrx, int scry, int offx, int offy, int szx, int szy, int sclx, int scly, Color color, Color color2, Bitmap mybmp)
		{
            int fft = 0;
			Color c;
			int x;
			int y;
			int i;
            // These defaults stand when the file is absent: pixel data at offset 0 and a 1024 by
            // 1024 image.
            int bmpheight = 1024;
            int sigs = 0;
            int reallen = 1024;
            int bitsonthisrow = 0;
            int bordersz = 1;
            long fpos;

            int mx;
			
			
			int mxs = -1;

			int move1;
			int move2;
			
            System.IO.FileStream myfl = null;
            // A missing file leaves myfl null; the cell is still walked, and every byte is taken
            // as 8 below.
            if (FilePaths.exists(fname))
            {
                myfl = new System.IO.FileStream(FilePaths.PathFix(fname), FileMode.Open);
            }
			
            if (myfl != null)
            {
                // Reads BMP header fields by offset: the pixel-data offset at 10, the width at 18
                // and the height at 22. Only the low byte of the offset and the two low bytes of
                // the width and height are read.
                myfl.Seek(10, SeekOrigin.Begin);
                fft = myfl.ReadByte();
                sigs = fft;
                myfl.Seek(18, SeekOrigin.Begin);
                reallen = myfl.ReadByte() + myfl.ReadByte() * 256;
                myfl.Seek(22, SeekOrigin.Begin);
                bmpheight = myfl.ReadByte() + myfl.ReadByte() * 256;

            }
			
			for (y = 0; y < szy; y++)
			{
				x = offx;
				
			
                // BMP rows are stored bottom-up, so source row y + offy sits at row bmpheight - 1
                // - (y + offy), and each row is taken as width / 8 bytes at one bit per pixel.
                // With a 1024-pixel sheet, offy 64 and y 0, that is row 959 with 128 bytes per
                // row. x / 8 needs offx on a byte boundary, which the cell widths 24, 32 and 48
                // give.
                fpos = sigs + x / 8;
                fpos = fpos + (long)(bmpheight - 1 - (y + offy)) * (reallen / 8);


                if (myfl != null)
                {
                    myfl.Seek(fpos, SeekOrigin.Begin);
                }
                for (x = 0; x < szx; x += 8)
                {
                    bitsonthisrow = 0;
                    if (myfl != null)
                    {
                        fft = myfl.ReadByte();
                    }
                    else
                    {
                        // Without a file each byte is 8: only bit 3 is set, so one column in every
                        // eight is drawn.
                        fft = 8;
                    }
                   

                    for (i = 0; i < 8; i++)
                    {
                        // Bit i stands for column 7 - i of the byte, so the highest bit is the
                        // leftmost pixel.
                        mx = fft & (1 << i);
                        if (mx > 0)
                        {
                            bitsonthisrow = bitsonthisrow + 1;
                        }
						
						
                        // With a positive scale each set bit is drawn at once, as one pixel at
                        // scale 1 or as a sclx by scly block otherwise. The count is then cleared,
                        // so every bit stands alone.
                        if (sclx > 0)
                        {   // Scale to larger size
                            if (bitsonthisrow > 0)
                            {
                                if (sclx == 1 && scly == 1)
                                {
                                    if (x + (7 - i) > mxs)
                                    {
                                        mxs = x + (7 - i);
                                    }
                                    putpixel(mybmp, scrx + x + (7 - i), scry + y, color);
                                }
                                else
                                {
                                    // Here mxs is the right edge of the block, one past its last
                                    // column; at scale 1 it is the column itself.
                                    if (((7 - i) + x) * sclx + sclx > mxs)
                                    {
                                        mxs = (((7 - i) + x) * sclx + sclx);
                                    }
                                    for (move1 = 0; move1 < sclx; move1++)
                                    {
                                        for (move2 = 0; move2 < scly; move2++)
                                        {
                                            putpixel(mybmp, scrx + ((7 - i) + x) * sclx + move1, scry + y * scly + move2, color);
                                        }
                                    }
                                }
                                bitsonthisrow = 0;
                            }
                        }
                        else if (i % (-sclx) == -sclx - 1)
                        {   //Actual size or reduced, drawn at the last bit of each group of -sclx
                            // With a reduction, set bits are counted across each group of -sclx
                            // bits and one pixel stands for the group at column (x + 7 - i) /
                            // -sclx. With sclx -2, columns 7 and 6 both map to output column 3. A
                            // count of 1 draws in color2 and a larger count in color. The count
                            // then drops by only one, so extra set bits carry into the next group
                            // of the same byte.
                            if (bitsonthisrow > 0)
                            {
                                if ((x + (7 - i)) / (-sclx) > mxs)
                                {
                                    mxs = (x + (7 - i)) / (-sclx);
                                }
                                if (bitsonthisrow > 0 && bitsonthisrow <= bordersz)
                                {
                                    //Draw border
                                    c = color2;
                                }
                                else
                                {
                                    
                                    c = color;
                                }
                                // Source rows collapse the same way: with scly -2, rows 2k and
                                // 2k+1 both draw to row k, and the later one lands over the
                                // earlier.
                                putpixel(mybmp, scrx + (x + (7 - i)) / (-sclx), scry + y / (-scly), c);
                                bitsonthisrow = bitsonthisrow - 1;
                            }
                        }

                    }
					
					
				}
			}

            // fclose accepts the null stream left by a missing file.
            fclose(myfl);
			return mxs;
		}

    }

}
