/*
 * Serves a verification image. On the first request it builds a random code from an alphabet
 * chosen by the codeType setting and stores its lower-case form in Session["code"]. It then draws
 * the code in random fonts and colours over noise pixels, bends the picture with a sine wave, and
 * writes it to the response as JPEG. The length range comes from the codeLength setting, written
 * as "min,max". Characters are chosen with the shared RandomNumberGenerator; font, colour,
 * placement and wave use System.Random.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace FlashV1
{
    public class GetCode : System.Web.UI.Page
    {
        private const double pi = Math.PI;
        private const double pi2 = 2 * Math.PI;
        /// <summary>
        /// Static, so one generator serves every request to this page.
        /// </summary>
        private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                String strlen = ConfigurationManager.AppSettings["codeLength"];
                String[] lenarray = strlen.Split(',');
                String code = GetRand(Int32.Parse(lenarray[0]), Int32.Parse(lenarray[1]));
                // The session keeps the lower-case form, while the image shows the code in its
                // original case.
                Session["code"] = code.ToLower();
                CreateImg(code);
            }
        }
        /// <summary>
        /// 取得RAND字符串
        /// </summary>
        /// <param name="min">Min</param>
        /// <param name="max">Max</param>
        /// <returns></returns>
        private String Rand(int min, int max)
        {
            String s = String.Empty;
            Random r = new Random();
            int length = r.Next(min, max);
            for (; length > 0; length--)
            {
                s += STR[r.Next(STR.Length)];
            }
            return s;
        }
        private String GetRand(int min, int max)
        {
            // num uses NUM, letter uses STR, both uses NUM plus STR, chs uses STR1, and any other
            // value mixes all three.
            switch (ConfigurationManager.AppSettings["codeType"].ToString())
            {
                case "num":
                    return GetCodeStr(min, max, NUM);
                case "letter":
                    return GetCodeStr(min, max, STR);
                case "both":
                    return GetCodeStr(min, max, NUM + STR);
                case "chs":
                    return GetCodeStr(min, max, STR1);
                default:
                    return GetCodeStr(min, max, NUM + STR + STR1);
            }

        }
        /// <summary>
        /// 取得RAND字符串
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        private String GetCodeStr(int min, int max, String str)
        {
            String s = String.Empty;
            Random r = new Random();
            // Random.Next excludes max, so a codeLength of "4,6" yields 4 or 5 characters.
            int length = r.Next(min, max);
            byte[] buf = new byte[4];
            for (; length > 0; length--)
            {
                rng.GetBytes(buf);
                // Four random bytes, read as a uint and taken modulo the alphabet length, pick
                // each character. With NUM, a value of 1234567 gives index 7, the digit 7.
                s += str[(int)(BitConverter.ToUInt32(buf, 0) % (uint)str.Length)];
            }
            return s;
        }
        private void CreateImg(String code)
        {
            // A null or blank code produces no image and writes nothing to the response.
            if (code == null || code.Trim() == String.Empty)
            {
                return;
            }
            // Width allows 22.5 pixels per character, truncated: 5 characters give 112 by 45.
            Bitmap bitmap = new Bitmap((int)(code.Length * 22.5), 45);
            Graphics graphics = Graphics.FromImage(bitmap);
            try
            {
                Random random = new Random();
                graphics.Clear(Color.White);
                Font font;

                //画颜色
                for (int i = 0; i < 30; i++)
                {
                    bitmap.SetPixel(random.Next(bitmap.Width), random.Next(bitmap.Height), Color.FromArgb(random.Next()));
                }

                //画文字
                int ff;
                for (int i = 0; i < code.Length; i++)
                {
                    // Font sizes run from 12 to 19. Each glyph starts 20 pixels right of the
                    // previous one, at a top offset of 0 to 19.
                    ff = random.Next(12, 20);
                    font = new Font(fontItems[random.Next(fontItems.Length)], ff, FontStyle.Regular);
                    graphics.DrawString(code[i].ToString(), font, brushItems[random.Next(brushItems.Length)], i * 20, random.Next(20));
                    // Each font is disposed right after its single DrawString.
                    font.Dispose();
                }
                // Amplitude 2 to 5 px and phase 2 to 3 radians.
                int b1 = random.Next(2, 6);
                int b2 = random.Next(2, 4);
                // Distorts along X. The source is released, bitmap now refers to the twisted
                // copy, and the finally block disposes that copy.
                Bitmap source = bitmap;
                bitmap = TwistImage(source, true, b1, b2);
                source.Dispose();

                MemoryStream ms = new MemoryStream();
                bitmap.Save(ms, ImageFormat.Jpeg);
                // ClearContent drops any page output already buffered, so the response body holds
                // only the JPEG bytes.
                Response.ClearContent();
                Response.ContentType = "image/Jpeg";
                Response.BinaryWrite(ms.ToArray());
                Response.Flush();
            }
            catch (Exception ex)
            {
                Utility.ErrorHandler.ErrTarget.SaveExceptionToLog(ex);
            }
            finally
            {
                graphics.Dispose();
                // bitmap is the twisted copy once TwistImage has returned, or the original if an
                // exception came first.
                bitmap.Dispose();
            }
        }
        /// <summary>
        /// 正弦曲线Wave扭曲图片
        /// </summary>
        /// <param name="srcbmp">源图片</param>
        /// <param name="bxdir">为True时沿X方向扭曲</param>
        /// <param name="dmultvalue">波形的幅度倍数，越大扭曲的程度越高，一般为3</param>
        /// <param name="dphase">波形的起始相位，取值区间[0-2*PI)</param>
        /// <returns></returns>
        public System.Drawing.Bitmap TwistImage(Bitmap srcbmp, bool bxdir, double dmultvalue, double dphase)
        {
            Bitmap destBmp = new Bitmap(srcbmp.Width, srcbmp.Height);

            Graphics graph = Graphics.FromImage(destBmp);
            graph.FillRectangle(new SolidBrush(Color.White), 0, 0, destBmp.Width, destBmp.Height);
            graph.Dispose();

            // With bxdir true the phase runs down the height, so each row shifts sideways by a
            // different amount.
            double dBaseAxisLen = bxdir ? destBmp.Height : destBmp.Width;

            for (int i = 0; i < destBmp.Width; i++)
            {
                for (int j = 0; j < destBmp.Height; j++)
                {
                    double dx = 0;
                    dx = bxdir ? pi2 * j / dBaseAxisLen : pi2 * i / dBaseAxisLen;
                    dx += dphase;
                    double dy = Math.Sin(dx);
                    //取得当前点的颜色 
                    int nOldX = 0, nOldY = 0;
                    // The offset is sin(2π·j/height + dphase) times dmultvalue, truncated toward
                    // zero. With j 0, dphase 2 and dmultvalue 3, sin(2) is about 0.91, which gives
                    // 2.73 and so 2 pixels.
                    nOldX = bxdir ? i + (int)(dy * dmultvalue) : i;
                    nOldY = bxdir ? j : j + (int)(dy * dmultvalue);
                    Color color = srcbmp.GetPixel(i, j);

                    // Pixels pushed outside the bitmap are dropped. Target pixels that no source
                    // pixel lands on stay white from the fill above.
                    if (nOldX >= 0 && nOldX < destBmp.Width && nOldY >= 0 && nOldY < destBmp.Height)
                    {
                        destBmp.SetPixel(nOldX, nOldY, color);
                    }
                }
            }

            return destBmp;
        }

        string NUM = "0123456789";
        string STR = "ABCDEFGHIJKLMNOPQRSTUWXYZabcdefghijklmnopqrstuwxyz";
        string STR1 = "的一是在不了有和人这中大为上个国我以要他时来用们生到作地于出就分对成会可主发年动同工也能下过子说产种面而方后多定行学法所民得经十三之进着等部度家电力里如水化高自二理起小物现实加量都两体制机当使点从业本去把性好应开它合还因由其些然前外天政四日那社义事平形相全表间样与关各重新线内数正心反你明看原又么利比或但质气第向道命此变条只没结解问意建月公无系军很情者最立代想已通并提直题党程展五果料象员革位入常文总次品式活设及管特件长求老头基资边流路级少图山统接知较将组见计别她手角期根论运农指几九区强放决西被干做必战先回则任取据处队南给色光门即保治北造百规热领七海口东导器压志世金增争济阶油思术极交受联什认六共权收证改清己美再采转更单风切打白教速花带安场身车例真务具万每目至达走积示议声报斗完类八离华名确才科张信马节话米整空元况今集温传土许步群广石记需段研界拉林律叫且究观越织装影算低持音众书布复容儿须际商非验连断深难近矿千周委素技备半办青省列习响约支般史感劳便团往酸历市克何除消构府称太准精值号率族维划选标写存候毛亲快效斯院查江型眼王按格养易置派层片始却专状育厂京识适属圆包火住调满县局照参红细引听该铁价严";
        String[] fontItems = new String[] { "宋体", "华文中宋", "华文宋体", "仿宋_GB2312", "黑体" };
        /// <summary>
        /// Thirteen brush colours; CreateImg picks one at random for each character.
        /// </summary>
        Brush[] brushItems = new Brush[]
            {
                Brushes.OliveDrab,Brushes.ForestGreen,Brushes.DarkCyan,Brushes.LightSlateGray,Brushes.RoyalBlue,Brushes.SlateBlue,Brushes.DarkViolet,
                Brushes.MediumVioletRed,Brushes.IndianRed,Brushes.Firebrick,Brushes.Chocolate,Brushes.Peru,Brushes.Goldenrod
            };
    }
}
