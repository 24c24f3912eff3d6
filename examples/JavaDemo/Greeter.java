// Java class driven by JavaDemo through the JNI wrapper.
public class Greeter {
    private final String name;

    public Greeter(String name) {
        this.name = name;
    }

    public String greet(String whom) {
        return "Hello " + whom + ", from " + name + " on Java " + System.getProperty("java.version");
    }

    public int add(int a, int b) {
        return a + b;
    }
}
