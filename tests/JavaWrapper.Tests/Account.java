// Java class the JavaWrapper tests construct and call.
public class Account {
    private long balance;

    public Account(String owner, long opening) {
        if (owner.isEmpty()) throw new IllegalArgumentException("owner required");
        balance = opening;
    }

    public long deposit(int amount, double rate, boolean bonus) {
        balance += amount + (bonus ? Math.round(amount * rate) : 0);
        return balance;
    }

    public String statement(char currency) {
        return currency + " " + balance;
    }

    public void withdraw(long amount) {
        if (amount > balance) throw new IllegalStateException("insufficient funds: " + balance);
        balance -= amount;
    }
}
