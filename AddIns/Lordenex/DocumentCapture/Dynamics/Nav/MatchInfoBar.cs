/*
 * Shows a read-only strip of four caption and value pairs (order number, amount to match, matched
 * amount, difference), all filled from an XML message written into Value. CreateControl builds the
 * panel once and keeps every label and text box in fields. The Value setter stores each new
 * non-empty string and calls ProcessNAVMessage, which parses it and copies the texts of every
 * "SetInfo" command into those controls. ProcessNAVMessage writes to the fields, so CreateControl
 * must have run before a message arrives.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;

namespace Lordenex.DocumentCapture.Dynamics.Nav
{
    [ControlAddInExport("Lordenex.DocumentCapture.Dynamics.Nav.MatchInfoBar")]
    public class MatchInfoBar : StringControlAddInBase, IStringControlAddInDefinition
    {
        /// <summary>
        /// Last accepted message, compared in the Value setter so that an identical string is not
        /// processed again.
        /// </summary>
        string currentValue;

        /// <summary>
        /// These are fields because ProcessNAVMessage sets their Text, and they stay null until
        /// CreateControl has run.
        /// </summary>
        Label orderNoCaption;
        TextBox orderNoValue;
        Label amountToMatchCaption;
        TextBox amountToMatchValue;
        Label matchedAmountCaption;
        TextBox matchedAmountValue;
        Label matchDiffAmountCaption;
        TextBox matchDiffAmountValue;

        protected override Control CreateControl()
        {
            Panel mainPanel = new Panel();

            // Each column is captionWidth wide with a 10-pixel gap, so columns start at Left 5,
            // 155, 305 and 455.
            int captionWidth = 140;
            int valueWidth = 140;

            orderNoCaption = new Label();
            orderNoCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            orderNoCaption.Width = captionWidth;
            orderNoCaption.Left = 5;
            mainPanel.Controls.Add(orderNoCaption);

            orderNoValue = new TextBox();
            orderNoValue.ReadOnly = true;
            // The value row sits one pixel below the caption row; the other boxes copy this Top,
            // so all four boxes line up while every caption keeps the default Top of 0.
            orderNoValue.Top = orderNoCaption.Bottom + 1;
            orderNoValue.Left = 5;
            orderNoValue.Width = valueWidth;
            mainPanel.Controls.Add(orderNoValue);

            amountToMatchCaption = new Label();
            // The next column starts one caption width plus the 10-pixel gap to the right: 5 + 140
            // + 10 = 155.
            amountToMatchCaption.Left = orderNoCaption.Left + captionWidth + 10;
            amountToMatchCaption.Width = captionWidth;
            amountToMatchCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            mainPanel.Controls.Add(amountToMatchCaption);

            amountToMatchValue = new TextBox();
            amountToMatchValue.ReadOnly = true;
            amountToMatchValue.Top = orderNoValue.Top;
            amountToMatchValue.Left = amountToMatchCaption.Left;
            amountToMatchValue.Width = valueWidth;
            amountToMatchValue.TextAlign = HorizontalAlignment.Right;
            mainPanel.Controls.Add(amountToMatchValue);

            matchedAmountCaption = new Label();
            matchedAmountCaption.Left = amountToMatchCaption.Left + captionWidth + 10;
            matchedAmountCaption.Width = captionWidth;
            matchedAmountCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            mainPanel.Controls.Add(matchedAmountCaption);

            matchedAmountValue = new TextBox();
            matchedAmountValue.ReadOnly = true;
            matchedAmountValue.Top = orderNoValue.Top;
            matchedAmountValue.Left = matchedAmountCaption.Left;
            matchedAmountValue.Width = valueWidth;
            matchedAmountValue.TextAlign = HorizontalAlignment.Right;
            mainPanel.Controls.Add(matchedAmountValue);

            matchDiffAmountCaption = new Label();
            matchDiffAmountCaption.Left = matchedAmountCaption.Left + captionWidth + 10;
            matchDiffAmountCaption.Width = captionWidth;
            matchDiffAmountCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            mainPanel.Controls.Add(matchDiffAmountCaption);

            matchDiffAmountValue = new TextBox();
            matchDiffAmountValue.ReadOnly = true;
            matchDiffAmountValue.Top = orderNoValue.Top;
            matchDiffAmountValue.Left = matchDiffAmountCaption.Left;
            matchDiffAmountValue.Width = valueWidth;
            matchDiffAmountValue.TextAlign = HorizontalAlignment.Right;
            mainPanel.Controls.Add(matchDiffAmountValue);

            // The last box ends at 455 + 140 = 595, so the panel is 605 wide, leaving a 10-pixel
            // margin.
            mainPanel.Width = matchDiffAmountValue.Right + 10;
            mainPanel.Height = orderNoValue.Bottom + 10;

            return mainPanel;
        }

        public override string Value
        {
            get
            {
                return currentValue;
            }
            set
            {
                // Null or empty strings are ignored, so the display can't be cleared this way, and
                // resending the same string does nothing until a different one has been set.
                if (!String.IsNullOrEmpty(value) && value != currentValue)
                {
                    this.currentValue = value;
                    // The field is stored first because ProcessNAVMessage reads the message back
                    // through Value.
                    ProcessNAVMessage();
                }
            }
        }

        private void ProcessNAVMessage()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Malformed XML throws an XmlException here, and nothing in this class catches it.
            xmlDoc.LoadXml(Value);
            // Only direct children of the root element named "Command" are taken, in document
            // order, so a later SetInfo overwrites the texts of an earlier one.
            XmlNodeList commands = xmlDoc.DocumentElement.SelectNodes("Command");
            foreach (XmlNode command in commands)
            {
                // Commands with any other name are skipped without an error.
                switch (XmlHelper.GetNodeStringValue(command, "Name"))
                {
                    case "SetInfo":
                        // A SetInfo command needs a Parameters child. Each missing parameter
                        // element reads as an empty string, which blanks that caption or value.
                        XmlNode parameters = command.SelectSingleNode("Parameters");
                        orderNoCaption.Text = XmlHelper.GetNodeStringValue(parameters, "orderNoCaption");
                        orderNoValue.Text = XmlHelper.GetNodeStringValue(parameters, "orderNoValue");
                        amountToMatchCaption.Text = XmlHelper.GetNodeStringValue(parameters, "amountToMatchCaption");
                        amountToMatchValue.Text = XmlHelper.GetNodeStringValue(parameters, "amountToMatchValue");
                        matchedAmountCaption.Text = XmlHelper.GetNodeStringValue(parameters, "matchedAmountCaption");
                        matchedAmountValue.Text = XmlHelper.GetNodeStringValue(parameters, "matchedAmountValue");
                        matchDiffAmountCaption.Text = XmlHelper.GetNodeStringValue(parameters, "matchDiffAmountCaption");
                        matchDiffAmountValue.Text = XmlHelper.GetNodeStringValue(parameters, "matchDiffAmountValue");
                        break;
                }
            }
        }
    }
}
