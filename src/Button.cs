using SFML.Graphics;
using SFML.Window;
using SFML.System;

class Button
{
    // button text
    public string TextString { get; private set; }

    // button text instance
    Text text { get; set; }

    // button background color
    public Color BackgroundColor { get; private set; }

    // button default position
    public Vector2f Position { get; private set; }

    // button dimension
    public Vector2f Size { get; private set; }

    // button text color
    public Color TextColor { get; private set; }

    // button font size
    public uint FontSize { get; private set; }

    // font
    public Font Font { get; private set; }
    public Window renderWindow { get; private set; }

    // button rectangle shape
    public RectangleShape ButtonRect { get; set; }

    // constructor for the buttons
    public Button(string textString, Vector2f position, Vector2f size, Color backgroundColor, Color textColor, uint fontSize, Font font, Window window)
    {
        TextString = textString;
        Position = position;
        Size = size;
        TextColor = textColor;
        FontSize = fontSize;
        Font = font;
        BackgroundColor = backgroundColor;
       
        renderWindow = window;

        CreateBackground();
        CreateText();
    }

    // draw function for the button
    public void Draw(RenderWindow window)
    {
        window.Draw(ButtonRect);
        window.Draw(text);
    }

    // creates the background of the button
    private void CreateBackground()
    {
        // The button's size, position and colors are fixed when it is built; no setter changes
        // them later, so a new look needs a new Button.
        ButtonRect = new RectangleShape(Size);
        ButtonRect.FillColor = BackgroundColor;

        // Centres the origin so Position is the middle of the rectangle, matching how MainMenu
        // lays buttons out on x = 0.
        ButtonRect.Origin = new Vector2f(ButtonRect.GetGlobalBounds().Width / 2, ButtonRect.GetGlobalBounds().Height / 2);
        ButtonRect.Position = Position;
    }

    // creates the text of the button
    private void CreateText()
    {

        text = new Text(TextString, Font);
        text.FillColor = TextColor;
        text.CharacterSize = FontSize;

        // Centres horizontally by the measured width but vertically by half the font size, with a
        // 5-unit lift below, since glyph bounds start below the text's top.
        text.Origin = new Vector2f(text.GetGlobalBounds().Width / 2, FontSize / 2);
        text.Position = Position + new Vector2f(0, -5);
    }
}
