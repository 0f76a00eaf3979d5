public static class Startup { public static void Main() { } }
