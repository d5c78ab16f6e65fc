/* Stand-in for the Windows user32.dll calls that MouseControl makes: SetCursorPos keeps the cursor position it is
 * given, and GetCursorPos reads it back. There is no real system cursor behind it. */
typedef struct { int x, y; } POINT;

static POINT cursor;

int SetCursorPos(int x, int y)
{
	cursor.x = x;
	cursor.y = y;
	return 1;
}

int GetCursorPos(POINT *point)
{
	*point = cursor;
	return 1;
}
