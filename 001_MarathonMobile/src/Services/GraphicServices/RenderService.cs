/*
 * Paints a skin, which is a background image plus positioned items, onto one Graphics. Each item
 * is filled with live sprint figures, satellite data, captions or a diagram image. The public
 * redraw methods, for everything, one item, only the changing values or a clipped area, all funnel
 * into the private RedrawSkinItem, which erases the item's rectangle, picks its text and draws it
 * in the skin font. Diagrams are drawn asynchronously by a DiagramService, and each finished image
 * is swapped into _diagram under a lock on that service. Invalidate then tells the host which
 * items need repainting. A null Skin or a false Render makes every public redraw do nothing.
 */
using System;
using System.Drawing;
using System.Linq;
using Marathon.Mobile.Model;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Mobile.Services.GpsServices;
using Marathon.Mobile.Utilities;
using Marathon.Shared;
using Marathon.Shared.Model;
using Marathon.Shared.Model.Enums;
using Marathon.Shared.Services.InfoServices;
using Marathon.Shared.Services.MetabolicCostServices;
using Marathon.Shared.Services.RenderServices;
using ChartType = Marathon.Mobile.Model.Enums.ChartType;
using ItemType = Marathon.Shared.Model.Enums.ItemType;

namespace Marathon.Mobile.Services.GraphicServices
{
    public class RenderService
    {
        private readonly Graphics _graphics;
        /// <summary>
        /// Holds the latest diagram image. It is written by the ImageRendered handler and
        /// ClearDiagramImage and read while drawing, always under lock(_diagramService).
        /// </summary>
        private Image _diagram;
        private readonly FormatService _formatService;
        private readonly DiagramService<SkinItem> _diagramService;
        private Skin _skin;
        /// <summary>
        /// Raised with a skin item whose area has changed, so that the host can repaint it. This
        /// class never repaints on its own in response.
        /// </summary>
        public event EventHandler<GenericEventArgs<SkinItem>> Invalidate;

        public RenderService(Graphics graphics)
        {
            _graphics = graphics;
            _formatService = new FormatService(Global.Settings);
            _diagramService = new DiagramService<SkinItem>();
            // The handler is attached before any diagram is requested, so no finished image is
            // missed.
            _diagramService.ImageRendered += _diagramService_ImageRendered;
            Render = true;
        }

        /// <summary>
        /// Redraws the background and all skin items
        /// </summary>
        public void RedrawAll(Sprint sprint, SatelliteStatus satelliteStatus)
        {
            if (Skin == null || !Render) return;

            // With LockBackground set, the item loop below also skips its per-item background
            // patches.
            if (!LockBackground)
            {
                _graphics.DrawImage(Skin.BackgroundImage, 0, 0);
            }
            foreach (var item in Skin.Items.Values)
            {
                RedrawSkinItem(sprint, satelliteStatus, item.Type);
            }
        }

        public void RedrawSkinItem(Sprint sprint, SatelliteStatus satelliteStatus, ItemType itemType)
        {
            if (Skin == null || !Render) return;

            // The public overload always erases the item's area with the background first.
            // RedrawArea instead passes false because it has already painted the whole clip.
            RedrawSkinItem(sprint, satelliteStatus, itemType, true);
        }

        public void RedrawDynamicSkinItems(Sprint sprint, SatelliteStatus satelliteStatus)
        {
            if (Skin == null || !Render) return;

            // Only items whose values change while a sprint runs are repainted here. Captions and
            // the diagram are left as they are.
            foreach (var item in Skin.Items.Values)
            {
                switch (item.Type)
                {
                    case ItemType.TimeElapsed:
                    case ItemType.AverageSpeed:
                    case ItemType.CurrentSpeed:
                    case ItemType.Distance:
                    case ItemType.AltitudeGained:
                    case ItemType.AltitudeLost:
                    case ItemType.Dop:
                    case ItemType.NumberOfSatellites:
                    case ItemType.Calories:
                        RedrawSkinItem(sprint, satelliteStatus, item.Type);
                        break;
                }
            }
        }

        /// <summary>
        /// Redraws a skin item with a specific item type
        /// </summary>
        /// <param name="sprint">The sprint to use data from</param>
        /// <param name="satelliteStatus">Satellite data</param>
        /// <param name="itemType">The type of skin item to redraw</param>
        /// <param name="drawBackground">Determines if the background image should be drawn</param>
        private void RedrawSkinItem(Sprint sprint, SatelliteStatus satelliteStatus, ItemType itemType, bool drawBackground)
        {
            // An item type the current skin does not contain is silently ignored.
            if(Skin.Items.ContainsKey(itemType))
            {
                #region Setup

                var item = Skin.Items[itemType];

                if (drawBackground && !LockBackground)
                {
                    // Copies the same-sized piece of the background from the item's own position.
                    // This wipes the previous text before new text is drawn.
                    _graphics.DrawImage(Skin.BackgroundImage, item.X, item.Y,
                            new Rectangle(item.X, item.Y, item.Width, item.Height),
                            GraphicsUnit.Pixel);
                }

                // This stays empty when sprint is null, because both switches below sit inside the
                // null check. The area then keeps only its background.
                string text = string.Empty;

                #endregion

                #region Calculations

                if (sprint != null)
                {
                    switch (item.Type)
                    {
                        case ItemType.AltitudeGained:
                            text = string.Format(_formatService.DistanceFormatProvider, "{0:###S}", sprint.AltitudeGained);
                            break;
                        case ItemType.AltitudeLost:
                            text = string.Format(_formatService.DistanceFormatProvider, "{0:###S}", sprint.AltitudeLost);
                            break;
                        case ItemType.AverageSpeed:
                            // NaN or infinity, as from a division over zero time or distance, is
                            // shown as 0.
                            double averageSpeed =
                                !double.IsNaN(sprint.AverageSpeed) && !double.IsInfinity(sprint.AverageSpeed)
                                    ? sprint.AverageSpeed
                                    : 0;
                            text = string.Format(_formatService.SpeedFormatProvider, "{0:###}", averageSpeed);
                            break;
                        case ItemType.CurrentSpeed:
                            var lastNode = sprint.Last;
                            double currentSpeed = 0;
                            if (lastNode != null)
                            {
                                var sp = sprint.Last.AverageSpeed;
                                // Current speed is the last node's average speed, and only while
                                // the sprint is Started. When the sprint is stopped or paused it
                                // reads 0.
                                currentSpeed = !double.IsNaN(sp) && sprint.State == SprintState.Started &&
                                               !double.IsInfinity(sp) ? sp : 0;
                            }
                            text = string.Format(_formatService.SpeedFormatProvider, "{0:###}", currentSpeed);
                            break;
                        case ItemType.Diagram:
                            // The lock matches the one in the ImageRendered handler, so an image
                            // is never disposed or replaced while it is being drawn. This case
                            // leaves text empty, so no text is drawn over the diagram.
                            lock (_diagramService)
                            {
                                if (_diagram != null)
                                {
                                    _graphics.DrawImage(_diagram, item.X, item.Y);
                                }
                            }
                            
                            break;
                        case ItemType.Distance:
                            text = string.Format(_formatService.DistanceFormatProvider, "{0:###S}", sprint.Distance);
                            break;
                        case ItemType.TimeElapsed:
                            TimeSpan span = sprint.ApproximateTimeElapsed;

                            // Only the hours component is shown, not total hours. A span of 1 day
                            // 2 h 5 min therefore prints 02:05:00.
                            text = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
                            break;
                        case ItemType.Dop:
                            // Without satellite data the Dop area is left blank.
                            if (satelliteStatus == null) break;
                            text = satelliteStatus.DopString;
                            break;
                        case ItemType.NumberOfSatellites:
                            // Shows SatellitesInView and Satellites separated by a bar, or "0"
                            // when there is no status.
                            text = satelliteStatus != null ? string.Format("{0} | {1}", satelliteStatus.SatellitesInView, satelliteStatus.Satellites) : "0";
                            break;
                        case ItemType.Calories:
                            // Consumed watts are converted to kilocalories and rounded to a whole
                            // number.
                            text = MetabolicCostService.WattsToKCal(sprint.WattsConsumed).ToString("0");
                            break;
                    }

                #endregion

                #region Captions

                    // Caption item types are distinct from value types, so at most one of the two
                    // switches sets text for any item.
                    switch (item.Type)
                    {
                        case ItemType.AltitudeGainedDescription:
                            text = MainResources.AltitudeGainedDescription;
                            break;
                        case ItemType.AltitudeLostDescription:
                            text = MainResources.AltitudeLostDescription;
                            break;
                        case ItemType.AverageSpeedDescription:
                            // The empty second argument goes through the speed provider with the S
                            // format. Whatever that provider produces for it is appended after the
                            // caption.
                            text = string.Format(_formatService.SpeedFormatProvider, @"{0} {1:S}", MainResources.AverageSpeedDescription, string.Empty);
                            break;
                        case ItemType.CurrentSpeedDescription:
                            text = string.Format(_formatService.SpeedFormatProvider, @"{0} {1:S}", MainResources.CurrentSpeedDescription, string.Empty);
                            break;
                        case ItemType.DiagramDescription:
                            // The caption follows the current diagram setting. A DiagramType not
                            // listed here leaves the text empty.
                            if (Global.Settings.DiagramType == DiagramType.Map)
                            {
                                text = MainResources.MapDiagramDescription;
                            }
                            else if (Global.Settings.DiagramType == DiagramType.Speed)
                            {
                                text = string.Format(_formatService.SpeedFormatProvider, @"{0} {1:S}", MainResources.SpeedDiagramDescription, string.Empty);
                            }
                            else if (Global.Settings.DiagramType == DiagramType.Altitude)
                            {
                                text = string.Format(_formatService.DistanceFormatProvider, @"{0} {1:S}", MainResources.AltitudeDiagramDescription, string.Empty);
                            }
                            else if (Global.Settings.DiagramType == DiagramType.None)
                            {
                                text = string.Empty;
                            }
                            break;
                        case ItemType.DistanceDescription:
                            text = MainResources.DistanceDescription;
                            break;
                        case ItemType.TimeElapsedDescription:
                            text = MainResources.TimeElapsedDescription;
                            break;
                        case ItemType.NumberOfSatellitesDescription:
                            text = MainResources.NumberOfSatellitesDescription;
                            break;
                        case ItemType.DopDescription:
                            text = MainResources.DopDescription;
                            break;
                        case ItemType.CaloriesDescription:
                            text = MainResources.CaloriesDescription;
                            break;
                    }
                }

                #endregion

                #region Text rendering

                // Empty text draws nothing. The area already shows the background unless
                // LockBackground is set.
                if (!string.IsNullOrEmpty(text))
                {
                    Font font;
                    // Any text size other than Small or Medium uses the large font.
                    if (item.TextSize == ItemTextSize.Small)
                    {
                        font = Skin.SmallFont;
                    }
                    else if (item.TextSize == ItemTextSize.Medium)
                    {
                        font = Skin.MediumFont;
                    }
                    else
                    {
                        font = Skin.LargeFont;
                    }

                    // The item's colour is stored as a hex string and converted on every draw.
                    GraphicsHelper.DrawCenteredText(
                         _graphics,
                         new Rectangle(item.X, item.Y, item.Width, item.Height),
                         text,
                         font,
                         GraphicsHelper.HexStringToColor(item.TextColor),
                         item.Alignment);
                }

                #endregion

            }
        }

        /// <summary>
        /// Repaints a clipped region. The background is drawn once for the whole clip, then every
        /// item whose rectangle touches the clip is redrawn in full. For example, clip (0,0,50,50)
        /// pulls in an item at (40,40,20,20) and draws all 20×20 of it.
        /// </summary>
        public void RedrawArea(Sprint sprint, SatelliteStatus satelliteStatus, Rectangle clipRectangle)
        {
            if(Skin != null && Render)
            {
                DrawBackground(clipRectangle);

                var items = Skin.Items.Values.Where(
                        i => clipRectangle.IntersectsWith(new Rectangle(i.X, i.Y, i.Width, i.Height)));

                foreach (var item in items)
                {
                    RedrawSkinItem(sprint, satelliteStatus, item.Type, false);
                }
            }
        }

        private void DrawBackground(Rectangle clipRectangle)
        {
            Rectangle backgroundRectangle = new Rectangle(0, 0, Skin.BackgroundImage.Width, Skin.BackgroundImage.Height);

            // Any part of the clip outside the background image is filled with the theme colour
            // first. For example, with a 240×320 background, a clip at y 300 of height 40 gets the
            // fill, and the background then covers its upper 20 pixels.
            if (!backgroundRectangle.Contains(clipRectangle))
            {
                using (var brush = new SolidBrush(GraphicsHelper.GetThemeColor()))
                    _graphics.FillRectangle(brush, clipRectangle);
            }

            if (!LockBackground)
            {
                // The source rectangle equals the destination position, so the background stays
                // pixel-aligned with its earlier drawing.
                _graphics.DrawImage(Skin.BackgroundImage, clipRectangle.X, clipRectangle.Y, clipRectangle, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Draws nothing itself. It raises Invalidate for the satellite-count and Dop items that
        /// exist in the skin, and the host's repaint does the drawing.
        /// </summary>
        public void ForceReadrawSateliteData()
        {
            if (Skin == null || !Render) return;

            if (Skin.Items.ContainsKey(ItemType.NumberOfSatellites))
            {
                var noSatItem = Skin.Items[ItemType.NumberOfSatellites];
                if (noSatItem != null)
                {
                    InvokeInvalidate(noSatItem);
                }
            }

            if (Skin.Items.ContainsKey(ItemType.Dop))
            {
                var dopItem = Skin.Items[ItemType.Dop];
                if (dopItem != null)
                {
                    InvokeInvalidate(dopItem);
                }
            }
        }

        /// <summary>
        /// Refreshes the diagram caption first, then either clears the image for an empty sprint or
        /// starts asynchronous drawing for the configured diagram. The finished image arrives later
        /// through _diagramService_ImageRendered.
        /// </summary>
        public void RedrawDiagram(Sprint sprint)
        {
            if(Skin == null || !Render) return;

            if (Skin.Items.ContainsKey(ItemType.Diagram))
            {
                RedrawSkinItem(sprint, null, ItemType.DiagramDescription);

                if (sprint.NumberOfNodes == 0)
                {
                    ClearDiagramImage();
                    return;
                }

                SkinItem item = Skin.Items[ItemType.Diagram];
                Size size = new Size(item.Width, item.Height);
                Color 
                    lineColor = GraphicsHelper.HexStringToColor(item.TextColor), 
                    bgColor = Color.Black,
                    grayLineColor = Marathon.Shared.Services.RenderServices.GraphicsHelperShared.MixColors(lineColor, bgColor);


                if (Global.Settings.DiagramType == DiagramType.Map)
                {
                    _diagramService.DrawMapAsync(item, sprint, size, lineColor, bgColor);
                }
                else if (Global.Settings.DiagramType == DiagramType.Speed)
                {
                    if (Global.Settings.ChartType == ChartType.Linear)
                    {
                        // A linear chart plots each node's average speed against its total elapsed
                        // ticks. The bar chart plots node speed in BarChartBars bars.
                        _diagramService.DrawLinearChartAsync(item, sprint, node => node.TotalTime.Ticks, node => node.AverageSpeed,
                            size, lineColor, bgColor, grayLineColor, Skin.SmallFont, _formatService.SpeedFormatProvider, "{0:###}");
                    }
                    else
                    {
                        _diagramService.DrawBarChartAsync(item, sprint, node => node.Speed,
                            Global.Settings.BarChartBars, size, lineColor, bgColor, grayLineColor, Skin.SmallFont,
                            _formatService.SpeedFormatProvider, "{0:###}");
                    }
                }
                else if (Global.Settings.DiagramType == DiagramType.Altitude)
                {
                    if (Global.Settings.ChartType == ChartType.Linear)
                    {
                        _diagramService.DrawLinearChartAsync(item, sprint, node => node.TotalTime.Ticks, node => node.Coordinates.Altitude,
                            size, lineColor, bgColor, grayLineColor, Skin.SmallFont, _formatService.DistanceFormatProvider, "{0:###}");
                    }
                    else
                    {
                        _diagramService.DrawBarChartAsync(item, sprint, node => node.Coordinates.Altitude,
                            Global.Settings.BarChartBars, size, lineColor, bgColor, grayLineColor, Skin.SmallFont,
                            _formatService.DistanceFormatProvider, "{0:###}");
                    }
                }
                else
                {
                    // With no diagram, no asynchronous image will arrive, so the area is cleared
                    // and repainted immediately here.
                    ClearDiagramImage();
                    RedrawArea(sprint, null, new Rectangle(item.X, item.Y, item.Width, item.Height));
                }
            }
        }

        /// <summary>
        /// An existing image is replaced by a 5×5 black bitmap rather than set to null. If no image
        /// has been rendered yet, nothing happens.
        /// </summary>
        private void ClearDiagramImage()
        {
            lock (_diagramService)
            {
                if (_diagram != null)
                {
                    Size size = new Size(5,5);
                    Color bgColor = Color.Black;

                    _diagram.Dispose();
                    _diagram = new Bitmap(size.Width, size.Height);
                    using (Graphics g = Graphics.FromImage(_diagram))
                    {
                        using (var brush = new SolidBrush(bgColor))
                            g.FillRectangle(brush, new Rectangle(0, 0, 5, 5));
                    }
                }
            }
        }

        public Skin Skin
        {
            get { return _skin; }
            // A new skin may give the diagram item a different size, so the cached image is
            // cleared whenever Skin is set.
            set
            {
                _skin = value;

                ClearDiagramImage();
            }
        }

        public bool Render { get; set; }

        /// <summary>
        /// Accepts a finished image only if the current skin's diagram item still has the width and
        /// height the image was drawn for. This drops results requested under an earlier skin or
        /// size.
        /// </summary>
        private void _diagramService_ImageRendered(object sender, Marathon.Shared.Services.RenderServices.DiagramEventArgs<SkinItem> e)
        {
            // FirstOrDefault on the dictionary yields a default pair with a null Value when the
            // skin has no Diagram item.
            var diagramItem = Skin.Items.FirstOrDefault(x => x.Key == ItemType.Diagram).Value;

            if (diagramItem != null && diagramItem.Width == e.Item.Width && diagramItem.Height == e.Item.Height)
            {
                lock (_diagramService)
                {
                    if (_diagram != null)
                    {
                        _diagram.Dispose();
                    }
                    _diagram = e.Image;
                }
                // Both the diagram and its caption are invalidated, so the host repaints them with
                // the new image.
                InvokeInvalidate(e.Item);

                if (Skin.Items.ContainsKey(ItemType.DiagramDescription))
                {
                    SkinItem descriptionExtension = Skin.Items[ItemType.DiagramDescription];
                    InvokeInvalidate(descriptionExtension);
                }
            }
        }

        private void InvokeInvalidate(SkinItem item)
        {
            // The event is raised only when there is at least one subscriber.
            if (Invalidate != null)
            {
                Invalidate(this, new GenericEventArgs<SkinItem>(item));
            }
        }

        /// <summary>
        /// When true, no method here draws the skin's background image. RedrawArea still fills the
        /// theme colour outside it.
        /// </summary>
        public bool LockBackground { get; set; }
    }
}
