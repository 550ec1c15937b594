// Stand-in for the phone: prints the page shown; a number taps that element, "back" presses back, end of input quits.
var phone = new Phone();
Console.Write(phone.Render());
for (string? line; (line = Console.ReadLine()) != null;)
{
    if (line.Trim() == "back")
        phone.Back();
    else if (!int.TryParse(line, out var number) || !phone.Tap(number))
    {
        Console.WriteLine("Type a number shown in [ ], or back.");
        continue;
    }
    Console.Write(phone.Render());
}
