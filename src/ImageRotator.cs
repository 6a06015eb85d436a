/*
 * Renders an image rotator: a row of start/stop, previous and next buttons, a hidden state field
 * and an img, followed by a script block that swaps the img source on a timer. On the server, the
 * files of imageFolder are listed and written as a JavaScript array into each generated function,
 * so the browser cycles through names fixed at render time. The hidden field holds the running
 * state, 1 or 0. The timer function reads it before each swap and the buttons set it, with Next
 * and Previous also pausing. Every id and most function names carry the instance Prefix, and
 * ViewState keeps all settings as strings.
 */
using System;
using System.Web;
using System.IO;
using System.Web.UI;
using System.Text;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace GarriTec
{
    /// <summary>
    /// Server control that replace an image running a timer function.
    /// This control support specific image sets. The only restriction is
    /// the folder which contain the images needs to have the same size
    /// (Width and Height). I tottaly recommend that the folder have image
    /// size smaller than 50 KB for not causing to much delay for the user.
    /// </summary>
    [ToolboxData("<{0}:ImageRotator runat=server></{0}:ImageRotator>")]
    public class ImageRotator : WebControl
    {
        

        #region Variables

        private  string _imageFolder = String.Empty;
        /// <summary>
        /// A new GUID is made for each control instance and prefixes every element id and ends
        /// every script function name, so two rotators on one page share neither. It is not kept in
        /// ViewState, so the ids change on every request.
        /// </summary>
        private string Prefix = Guid.NewGuid().ToString("N");
        #endregion

        #region Properties
        
        /// <summary>
        /// Folder that contains the images.
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Bindable(true), Localizable(true)]
        public virtual string imageFolder
        {
            // The raw string is stored, and the getter maps a missing entry to an empty string,
            // which buildImageArray and ControlElements treat as having no folder.
            set { this.ViewState["imageFolder"] = value; }
            get
            {
                string ImageFolder = (string)ViewState["imageFolder"];
                return (ImageFolder == null) ? String.Empty : ImageFolder;
            }
        }


        /// <summary>
        /// Interval between the imagens.
        /// </summary>
        [Category("Appearance"), DefaultValue("2000"), Bindable(true), Localizable(true)]
        public virtual int timerinterval
        {
            // Stored as text and parsed back with Convert.ToInt32.
            set { this.ViewState["timerinterval"] = value.ToString(); }
            get
            {
                string Timerinterval = (string)this.ViewState["timerinterval"];
                // An unset value gives 1000. The number is written unchanged as the millisecond
                // delay of every setTimeout in the script.
                return (Timerinterval == null) ? 1000 : Convert.ToInt32(Timerinterval);
                
            }
        }


        /// <summary>
        /// Image width. This is the size for each image in the folder (should be all with the same size)
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Bindable(true), Localizable(true)]
        public virtual int imageWidth
        {
           // Zero, which is also the value when unset, makes widthTag write no width attribute, so
           // the browser uses the image's own width.
           set { this.ViewState["ImageWidth"] = value.ToString(); }
           get
           {
               string imageWidth = (string)ViewState["ImageWidth"];//<-- should be all with the same size
               return (imageWidth == null) ? 0 : Convert.ToInt32(imageWidth);
           }
        }

        private string widthTag
        {
            get
            {
                // Example: imageWidth 120 gives ` width="120" `, with a space on each side so it
                // can sit between the other attributes of the img tag.
                return (imageWidth == 0) ? "" : " width=\"" + imageWidth + "\" ";
            }
        }

        /// <summary>
        /// Image height. This is the size for each image in the folder (should be all with the same size)
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Bindable(true), Localizable(true)]
        public virtual int imageHeight
        {
            // Zero, which is also the value when unset, makes heightTag write no height attribute.
            set { this.ViewState["ImageHeight"] = value.ToString(); }
            get
            {
                string imageHeight = (string)ViewState["ImageHeight"];
                return (imageHeight == null) ? 0 : Convert.ToInt32(imageHeight);
            }
        }

        private string heightTag
        {
            get
            {
                // Example: imageHeight 80 gives ` height="80" `, padded with spaces like widthTag.
                return (imageHeight == 0) ? "" : " height=\"" + imageHeight + "\" ";
            }
        }

        /// <summary>
        /// Text displayed in Start/Pause rotator button.
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Bindable(true), Localizable(true)]
        public virtual string toggleStartText
        {
            set { this.ViewState["ToggleStartText"] = value; }
            get
            {
                string toggleStartText = (string)ViewState["ToggleStartText"];
                // Unset falls back to "start". The toggle button shows this text while rotation is
                // paused, and Next, Previous and ToggleTimer put it there when they pause.
                return (toggleStartText == null) ? "start" : toggleStartText;
            }
        }


        /// <summary>
        /// Text displayed in Stop rotator button.
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Bindable(true), Localizable(true)]
        public virtual string toggleStopText
        {
            set { this.ViewState["ToggleStopText"] = value; }
            get
            {
                string toggleStopText = (string)ViewState["ToggleStopText"];
                // Unset falls back to "stop". It is the toggle button's first value, because the
                // hidden state starts at 1, meaning running.
                return (toggleStopText == null) ? "stop" : toggleStopText;
            }
        }


        /// <summary>
        /// Text displayed in Next Image button.
        /// </summary>
        [Category("Appearance"), DefaultValue(">>"), Bindable(true), Localizable(true)]
        public virtual string nextText
        {
            set { this.ViewState["NextText"] = value; }
            get
            {
                string nextText = (string)ViewState["NextText"];
                // An unset value returns "next".
                return (nextText == null) ? "next" : nextText;
            }
        }


        /// <summary>
        /// Text displayed in Previous Image button.
        /// </summary>
        [Category("Appearance"), DefaultValue("<<"), Bindable(true), Localizable(true)]
        public virtual string previousText
        {
            set { this.ViewState["PreviousText"] = value; }
            get
            {
                string previousText = (string)ViewState["PreviousText"];
                // An unset value returns "previous".
                return (previousText == null) ? "previous" : previousText;
            }
        }


        /// <summary>
        /// CSS style string for buttons
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Bindable(true), Localizable(true)]
        public virtual string buttonStyle
        {
            set { this.ViewState["ButtonStyle"] = value; }
            get
            {
                string ButtonStyle = (string)ViewState["ButtonStyle"];
                // Written as the style attribute of all three buttons.
                return (ButtonStyle == null) ? String.Empty : ButtonStyle;
            }
        }

        /// <summary>
        /// Default start image if no images are in the folder.
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Bindable(true), Localizable(true)]
        public virtual string startImage
        {
            set { this.ViewState["StartImage"] = value; }
            get
            {
                string StartImage = (string)ViewState["StartImage"];
                // The img shows this source when there is no HttpContext, no imageFolder, or a
                // folder with no files.
                return (StartImage == null) ? String.Empty : StartImage;
            }
        }



        #endregion


        #region Overrides

        /// <summary>
        /// The base WebControl writes the outer tag around this output. The markup comes before the
        /// script, so the img, buttons and hidden field are in the page before the first timeout
        /// can fire.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            
            //output page controls (buttons and so on)
            output.Write(this.ControlElements());
            //insert script
            output.Write(" <script type=\"text/javascript\">");
            //setTimeout start function that runs the 
            //continuos rotating (if not stoped by the user)
            output.Write("var timer" + Prefix + " = setTimeout('runTimer" + Prefix + "()'," + timerinterval + ");");
            // The timer variable written just above is declared at the top level of the script, so
            // it is global and runTimer and ToggleTimer can both reassign and clear it. setTimeout
            // gets a string that is evaluated later in global scope, when all functions of this
            // block exist.
            output.Write(this.Runtimer_Function());
            output.Write(this.Next_Function());
            output.Write(this.Previous_Function());
            output.Write(this.ToggleTimer_Function());
            // This function's name has no Prefix, so each rotator on a page writes the same global
            // function, always with the same body.
            output.Write(this.extractFileName_Function());
            output.Write("</script>");
        }
        
        #endregion

        #region   private functions


        /// <summary>
        /// Builds runTimer plus Prefix. It finds the current image in the list and picks the
        /// following one, wrapping from the last back to the first. It shows that image and
        /// schedules itself again only while the state is 1. When the state is 0 a call changes
        /// nothing and the chain ends until ToggleTimer starts a new one.
        /// </summary>
        private string Runtimer_Function()
        {
            StringBuilder builder = new StringBuilder();

            #region This Function rotate the image elements

            builder.Append(" function runTimer" + Prefix + "()");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append(" var image = document.getElementById(\"" + Prefix + "image\");");
            builder.Append("\r");
            builder.Append(" var aImages=new Array()");
            builder.Append("\r");
            // The array declared just above is filled by the assignments that buildImageArray
            // writes here, which also declare ArrayLength, the last index, as a local of this
            // function.
            builder.Append(buildImageArray());
            builder.Append("\r");
            builder.Append(" var ordinal = 0; ");
            builder.Append("\r");
            // When no entry matches, as with an empty folder, the image keeps its own source.
            builder.Append(" var newImage = image.getAttribute(\"src\");");
            builder.Append("\r");
            // The src attribute holds the path as it was written, while image.src would come back
            // as a resolved, percent-encoded URL. Only the part after the last "/" is compared. Two
            // files with the same name would look alike here.
            builder.Append(" var imageSrc = extractFileName(image.getAttribute(\"src\"));");
            builder.Append("\r");
            // for-in walks the array's indices. ordinal is counted separately and equals the
            // position, since aImages is filled from 0 without gaps.
            builder.Append(" for (x in aImages)");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append(" if(imageSrc == extractFileName(aImages[x]))");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            // ArrayLength is the last index. Example with three files: at entry 2, ordinal 2 >= 2
            // gives aImages[0]; at entry 1 it gives aImages[2].
            builder.Append(" if(ordinal >= ArrayLength)");
            builder.Append("\r");
            builder.Append(" newImage = aImages[0];");
            builder.Append("\r");
            builder.Append(" else");
            builder.Append("\r");
            builder.Append(" newImage = aImages[ordinal + 1];");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");
            // Incremented for every entry, matched or not, so it keeps pace with the index.
            builder.Append(" ordinal = ordinal + 1;");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");
            builder.Append(" var hdImageRotatorStat = document.getElementById(\"" + Prefix + "hdImageRotatorStat\")");
            builder.Append("\r");
            // The field value is the string "1" or "0"; the loose == compares it with the number.
            builder.Append(" if(hdImageRotatorStat.value == 1)");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append(" image.src = newImage;");
            builder.Append("\r");
            // The function reschedules itself only in this branch, and that is what lets a pause
            // end the chain.
            builder.Append(" timer" + Prefix + " = setTimeout('runTimer" + Prefix + "()'," + timerinterval + ")");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");
            builder.Append(" }");

            #endregion

            return builder.ToString();
        }


        /// <summary>
        /// Reads the folder on the server and returns JavaScript lines that assign one path per
        /// file, plus ArrayLength. runTimer, Next and Previous each call it once, so a render reads
        /// the folder three times. Example: imageFolder "images" holding a.jpg and b.jpg gives
        /// aImages[0]="images/a.jpg", aImages[1]="images/b.jpg" and ArrayLength 1.
        /// </summary>
        private string buildImageArray()
        {
            StringBuilder builder = new StringBuilder();
            // Without an HttpContext, for example at design time, or without a folder, nothing is
            // written and the script gets no aImages entries or ArrayLength.
            if (Context != null && imageFolder != "")
            {
                // MapPath turns the virtual folder into a physical path on the server.
                string root = Context.Server.MapPath(imageFolder);

                // Lists every file directly in the folder, with any extension, in the order
                // GetFiles returns them, which .NET does not promise to be sorted. Subfolders are
                // not read.
                string[] files = Directory.GetFiles(root);
                int i = 0;
                foreach (string filepath in files)
                {
                    // The browser gets imageFolder as given plus the bare file name, the same form
                    // readfirstImagePathFileName returns, so the two can be matched by name.
                    builder.Append("aImages[" + i + "]=\"" + imageFolder + "/" + Path.GetFileName(filepath) + "\"");
                    builder.Append("\r");
                    i = i + 1;
                }
                // For an empty folder this is -1 and no entries are written, so the script's loops
                // find no match and the image keeps its source.
                builder.Append("var ArrayLength =" + (files.Length - 1) + ";");
                builder.Append("\r");
            }
            return builder.ToString();
        }


        /// <summary>
        /// Builds Next plus Prefix. It pauses rotation by setting the state to 0 and the toggle
        /// text to the start text, then advances one image with the same search and wrap as
        /// runTimer, also setting alt to the new path. A pending timeout still fires but, seeing
        /// state 0, changes nothing.
        /// </summary>
        private string Next_Function()
        {
            StringBuilder builder = new StringBuilder();

            #region This Function rotate the image elements

            builder.Append("\r");
            builder.Append(" function Next" + Prefix + "()");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append(" var OnOffToggle = document.getElementById(\"" + Prefix + "Toggler\")");
            builder.Append("\r");
            builder.Append(" var hdImageRotatorStat = document.getElementById(\"" + Prefix + "hdImageRotatorStat\")");
            builder.Append("\r");
            builder.Append(" OnOffToggle.value = \"" + toggleStartText + "\";");
            builder.Append("\r");
            builder.Append(" hdImageRotatorStat.value = 0;");
            builder.Append("\r");
            builder.Append(" var aImages=new Array()");
            builder.Append("\r");
            builder.Append(buildImageArray());
            builder.Append("\r");
            builder.Append(" var image = document.getElementById(\"" + Prefix + "image\");");
            builder.Append("\r");
            builder.Append(" var ordinal = 0;");
            builder.Append("\r");
            builder.Append(" var newImage = image.getAttribute(\"src\");");
            builder.Append("\r");
            builder.Append(" var imageSrc = extractFileName(image.getAttribute(\"src\"));");
            builder.Append("\r");
            builder.Append(" for (x in aImages)");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append("  if(imageSrc == extractFileName(aImages[x]))");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append(" if(ordinal >= ArrayLength)");
            builder.Append("\r");
            builder.Append(" newImage = aImages[0];");
            builder.Append("\r");
            builder.Append(" else");
            builder.Append("\r");
            builder.Append(" newImage = aImages[ordinal + 1];");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");
            builder.Append(" ordinal = ordinal + 1; ");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");
            // The image is set whatever the state, because the user asked for this step.
            builder.Append(" image.src = newImage;");
            builder.Append("\r");
            builder.Append(" image.alt = newImage;");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");

            #endregion

            return builder.ToString();
        }



        /// <summary>
        /// Builds Previous plus Prefix. It pauses like Next, then steps one image back, wrapping
        /// from the first to the last.
        /// </summary>
        private string Previous_Function()
        {
            StringBuilder builder = new StringBuilder();

            #region this function display the previous after the one displayed

            builder.Append("\r");
            builder.Append(" function Previous" + Prefix + "()");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append(" var OnOffToggle = document.getElementById(\"" + Prefix + "Toggler\")");
            builder.Append("\r");
            builder.Append(" var hdImageRotatorStat = document.getElementById(\"" + Prefix + "hdImageRotatorStat\")");
            builder.Append("\r");
            builder.Append(" OnOffToggle.value = \"" + toggleStartText + "\";");
            builder.Append("\r");
            builder.Append(" hdImageRotatorStat.value = 0;");
            builder.Append("\r");
            builder.Append(" var aImages=new Array()");
            builder.Append("\r");
            builder.Append(buildImageArray());
            builder.Append("\r");
            builder.Append(" var image = document.getElementById(\"" + Prefix + "image\");");
            builder.Append("\r");
            builder.Append(" var ordinal = 0;");
            builder.Append("\r");
            builder.Append(" var newImage = image.getAttribute(\"src\");");
            builder.Append("\r");
            builder.Append(" var imageSrc = extractFileName(image.getAttribute(\"src\"));");
            builder.Append("\r");
            builder.Append(" for (x in aImages)");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append("  if(imageSrc == extractFileName(aImages[x]))");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            // Example with three files, so ArrayLength 2: at entry 0 it goes to aImages[2]; at
            // entry 2 it goes to aImages[1].
            builder.Append(" if(ordinal == 0)");
            builder.Append("\r");
            builder.Append(" newImage = aImages[ArrayLength];");
            builder.Append("\r");
            builder.Append(" else");
            builder.Append("\r");
            builder.Append(" newImage = aImages[ordinal - 1];");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");
            builder.Append(" ordinal = ordinal + 1; ");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");
            builder.Append(" image.src = newImage;");
            builder.Append("\r");
            builder.Append(" image.alt = newImage;");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");

            #endregion

            return builder.ToString();
        }



        /// <summary>
        /// Builds ToggleTimer plus Prefix, which flips the state between 1 and 0 and swaps the
        /// toggle text to match. Pausing only writes 0; the timeout already pending fires later,
        /// sees 0 and ends the chain.
        /// </summary>
        private string ToggleTimer_Function()
        {
            StringBuilder builder = new StringBuilder();

            #region This function will stop and star the rotate image process

            builder.Append("\r");
            builder.Append(" function ToggleTimer" + Prefix + "()");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append(" var OnOffToggle = document.getElementById(\"" + Prefix + "Toggler\")");
            builder.Append("\r");
            builder.Append(" var hdImageRotatorStat = document.getElementById(\"" + Prefix + "hdImageRotatorStat\")");
            builder.Append("\r");
            // The stored string "0" equals the number 0 under the loose comparison.
            builder.Append(" if(hdImageRotatorStat.value == 0)");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append("  OnOffToggle.value = \"" + toggleStopText + "\";");
            builder.Append("\r");
            builder.Append(" hdImageRotatorStat.value = 1;");
            builder.Append("\r");
            // Resuming has to start a new timeout, because runTimer stopped rescheduling itself
            // while the state was 0. A timeout still pending from before the pause is cleared
            // first, so only one chain runs.
            builder.Append(" clearTimeout(timer" + Prefix + "); timer" + Prefix + " = setTimeout('runTimer" + Prefix + "()'," + timerinterval + ");");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");
            builder.Append(" else");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append(" OnOffToggle.value = \"" + toggleStartText + "\";");
            builder.Append("\r");
            builder.Append(" hdImageRotatorStat.value = 0;");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append(" }");

            #endregion

            return builder.ToString();
        }


        /// <summary>
        /// Builds extractFileName, which returns the part after the last "/". For example,
        /// "images/a.jpg" gives "a.jpg", and a value with no "/" comes back unchanged.
        /// </summary>
        private string extractFileName_Function()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(" function extractFileName(FilePathName)");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            // String() turns a null src into the text "null", so indexOf can be called on any
            // argument.
            builder.Append(" var FilePathNameIntern = String(FilePathName);");
            builder.Append("\r");
            builder.Append(" if(FilePathNameIntern.indexOf(\"/\") != -1)");
            builder.Append("\r");
            builder.Append(" {");
            builder.Append("\r");
            builder.Append(" return FilePathNameIntern.substring(FilePathNameIntern.lastIndexOf(\"/\") + 1);");
            builder.Append("\r");
            builder.Append(" }");
            builder.Append("\r");
            builder.Append(" else");
            builder.Append("\r");
            builder.Append(" return FilePathName;");
            builder.Append("\r");
            builder.Append(" }");
            return builder.ToString();
        }


        #region Render Html on screen

        /// <summary>
        /// Builds the button row, the hidden state field and the img. The onclick handlers call this
        /// instance's script functions by name.
        /// </summary>
        private string ControlElements()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("<table>");
            builder.Append("\r");
            builder.Append("<tr>");
            builder.Append("\r");
            builder.Append("<td>");
            builder.Append("\r");
            // The button starts with the stop text, matching the hidden state of 1 written below.
            builder.Append("<input id=\"" + Prefix + "Toggler\" type=\"button\" value=\"" + toggleStopText + "\" onclick=\"ToggleTimer" + Prefix + "()\" style=\"" + buttonStyle + "\" />");
            builder.Append("\r");

            //Button displaying and providing access to the previous image
            builder.Append("<input id=\"" + Prefix + "previous\" type=\"button\" value=\"" + this.previousText + "\" onclick=\"Previous" + Prefix + "()\" style=\"" + this.buttonStyle + "\"/>"); 
            builder.Append("\r");

            //Button displaying and providing access to the next image
            builder.Append("<input id=\"" + Prefix + "next\" type=\"button\" value=\"" + this.nextText + "\" onclick=\"Next" + Prefix + "()\" style=\"" + this.buttonStyle + "\"/>");
            builder.Append("\r");
            // It starts at 1, so rotation runs from the first timeout. Only the id carries the
            // Prefix; the name is the same for every instance.
            builder.Append("<input type=\"hidden\" name=\"hdImageRotatorStat\"" + " id=\"" + Prefix + "hdImageRotatorStat\" value=\"1\" />");
            builder.Append("\r");
            builder.Append("</td>" + "\r" + "<td colspan=\"2\">" + "\r" + "</td>" + "\r" + "</tr>" + "\r");

            builder.Append("<tr>");
            builder.Append("\r");
            builder.Append("<td colspan=\"3\">");
            builder.Append("\r");
            // With no HttpContext, for example at design time, startImage is used and the disk is
            // not read.
            if (Context != null)
            {
                // With a folder, the first file is shown, so runTimer's first step finds it as
                // entry 0 and moves on to entry 1.
                if (imageFolder != "")
                    builder.Append("<img id=\"" + Prefix + "image\"" + heightTag + widthTag + "src=\"" + this.readfirstImagePathFileName() + "\"  />" + "</td>");
                else
                    builder.Append("<img id=\"" + Prefix + "image\"" + heightTag + widthTag + " src=\"" + this.startImage + "\"  />" + "</td>");
            }
            else
                builder.Append("<img id=\"" + Prefix + "image\"" + heightTag + widthTag + " src=\"" + this.startImage + "\"  />" + "</td>");
            builder.Append("\r");
            builder.Append("</tr>");
            builder.Append("\r");
            builder.Append("</table>");
            return builder.ToString();
        }



        #endregion

       
        //read the first image in specified folder ("imagefolder").
        private string readfirstImagePathFileName()
        {
            // Reads the folder with its own GetFiles call, separate from buildImageArray's.
            string root = Context.Server.MapPath(imageFolder);
            string[] files = Directory.GetFiles(root);
            // An empty folder falls back to startImage, which the script's lists will not contain,
            // so it stays in place.
            if (files.Length == 0)
                return this.startImage;
            // Same form as the buildImageArray entries, so the script can find this image by its
            // file name.
            return (imageFolder + "/" + Path.GetFileName(files[0]));
        }
        
        #endregion
    }
}
